/*
 * Carries one volume value, 1 by default, on its object.
 */
using System;
using UnityEngine;
[Serializable]
public class SoundMemory : MonoBehaviour
{
	public float initialVolume = 1f;
	public virtual  void  Start (){
	}
	
	public virtual  void  Update (){
	}
}
