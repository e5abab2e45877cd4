/*
 * Activates historyPanel's game object when ShowHistory is called.
 */
using UnityEngine.UI;
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class ShowBackLogScreen : MonoBehaviour
{
	public GameObject historyPanel;
	public virtual void ShowHistory()
	{
		historyPanel.transform.gameObject.SetActive(true);
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	}
}
