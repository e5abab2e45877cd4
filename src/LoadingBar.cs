/*
 * Drives a bar image that widens in fixed steps over a set span of time. StartBar records the span
 * and the end time, sets working and triggers the gurgle sound. Update then resizes the bar each
 * frame until the end time passes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LoadingBar : MonoBehaviour
{
    public Image loadBar;
    public float timeToDie;
    public bool working;
    public float timeDelta;
    public EnvironmentAudioManager envSound;

    public virtual void Start()
    {
        
    }

    public virtual void Update()
    {
        if (working)
        {
            if (Time.time < timeToDie)
            {
                // calculate rect transform
                float xLength = (1 - (timeToDie - Time.time) / (timeDelta)) * 155;
                // bump down to nearest tick
                int xTicks = (int)(xLength / 15);
                float xSize = xTicks * 15 + 5;

                loadBar.rectTransform.sizeDelta = new Vector2(xSize, 11);
            }
            else
            {
                working = false;
            }
        }
    }

    public virtual void StartBar(float deltaT)
    {
        timeDelta = deltaT;
        timeToDie = Time.time + deltaT;
        working = true;
        envSound.DriveGurgle();
    }
}
