using System;
using UnityEngine;
/// <summary>
/// The fragment window: one fragment object per plot flag, shown once its flag is set.
/// </summary>
[Serializable]
public class FragmentManager : MonoBehaviour
{
	public NewUIDatabase myDB;
	public GameObject[] fragments;
	public virtual  void  Start (){
	}
	
	public virtual  void  Update (){
	}
	
	public virtual  void  RefreshContent (){
		for (int i = 0; i < fragments.Length; i++)
		{
			fragments[i].SetActive(myDB.plotFlags[i] != 0);
		}
	}
}
