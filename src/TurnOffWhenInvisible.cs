/*
 * Caches the CanvasRenderer in Start and deactivates the object once its alpha is exactly 0, such
 * as at the end of a CrossFadeAlpha fade to 0.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class TurnOffWhenInvisible : MonoBehaviour
{
	private CanvasRenderer cr;
	public virtual void Start()
	{
		cr = (CanvasRenderer)GetComponent(typeof(CanvasRenderer));
	}
	public virtual void Update()
	{
		if (cr.GetColor().a == 0)
		{
			gameObject.SetActive(false);
		}
	}
}
