/*
 * Gives UI selection focus to pcButton whenever SelectButton is called.
 */
using UnityEngine.UI;
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class PlatformSpecificButtonChoice : MonoBehaviour
{
	public Button appleButton;
	public Button pcButton;
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	}
	public virtual void SelectButton()
	{
		pcButton.Select();
	}
}
