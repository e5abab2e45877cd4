/*
 * On about half of all frames, either swaps the light between red and blue at most every half
 * second, or eases intensity toward a random target in baseLight to baseLight+delta.
 */
using System;
using UnityEngine;
[Serializable]
public class LightFlicker : MonoBehaviour
{
	public Light myLight;
	public float baseLight = 4.50f;
	public float delta = 0.50f;
	public bool changeColor = false;
	public float changeColorTime = 0;
	
	public virtual  void  Start (){    
	}
	
	public virtual  void  Update (){
		if (!(UnityEngine.Random.value <= 0.500000f))
		{
			if (changeColor == true)
			{
				if (!(Time.time <= changeColorTime))
				{
					if (myLight.color == Color.red)
					{
						myLight.color = Color.blue;
					}
					else
					{
						myLight.color = Color.red;
					}
					// The next swap waits half a second.
					changeColorTime = Time.time+0.50f;
				}
			}
			else
			{
				float temp = UnityEngine.Random.value*this.delta + baseLight;
				// Moves a quarter of the way to the target: from 4.5 toward 4.9 gives 4.6.
				myLight.intensity = (myLight.intensity*3+temp)/4;
			}
		}
	}
}
