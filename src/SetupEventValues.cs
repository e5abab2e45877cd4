/*
 * Attaches no behaviour: Start and Update are empty.
 */
using UnityEngine.UI;
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class SetupEventValues : MonoBehaviour
{
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	}
}
