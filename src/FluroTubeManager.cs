using System;
using UnityEngine;
/// <summary>
/// Sits on each fluorescent tube; TransitionManager turns the tubes' objects off for the credits.
/// </summary>
[Serializable]
public class FluroTubeManager : MonoBehaviour
{
	public virtual  void  Start (){
	}
	
	public virtual  void  Update (){
	}
}
