/*
 * Flips obj between active and inactive; because activeInHierarchy is tested, an object hidden by
 * its parent gets SetActive(true).
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class ToggleGUI : MonoBehaviour
{
	public GameObject obj;
	public Material flippedMaterial;
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	}
	public virtual void Toggle()
	{
		if (obj.activeInHierarchy)
		{
			obj.SetActive(false);
		}
		else
		{
			obj.SetActive(true);
		}
	}
}
