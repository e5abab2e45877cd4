/*
 * Sends a click to the OthelloController found on the parent object during Start, running its
 * PlayMove coroutine with this button's ID and the button itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class OthelloButton : MonoBehaviour
{
	public OthelloController controller;
	public int myID;
	public int value;
	
    public virtual void Start()
    {
        controller = (OthelloController)transform.parent.GetComponent(typeof(OthelloController));
    }

    public virtual void Update()
    {
        
    }

    public virtual void OthelloButtonClicked()
    {
        StartCoroutine(controller.PlayMove(myID, this));
    }
}
