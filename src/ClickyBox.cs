/*
 * Passes clicks and favorite requests for one entry, identified by myIndex, to the NewUIDatabase,
 * and can grey itself out.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;
[Serializable]
public class ClickyBox : MonoBehaviour
{
	public int myIndex = 0;
	public NewUIDatabase masterDatabaseObject;
	public virtual  void  Start (){
	}
	
	public virtual  void  Update (){
	}
	
	public virtual  void  JustBeenClicked (){
		this.masterDatabaseObject.DoTextBox(myIndex, this);
	}
	
	/// <summary>
	/// Tints the box grey and destroys every child object; Unity defers Destroy to the end of the
	/// frame, so the children can be enumerated while being destroyed.
	/// </summary>
	public virtual  void  MakeOld (){
        ((Image)gameObject.GetComponent(typeof(Image))).color = new Color(0.75f, 0.75f, 0.75f, 1f);
        var enumerator = transform.GetEnumerator();
        while (enumerator.MoveNext())
        {
            Transform thisChild = (Transform)enumerator.Current;
            Destroy(thisChild.gameObject);
        }
	}
	
	public virtual  void  AddToFavorites (){
		this.masterDatabaseObject.FavoriteClip(myIndex);
	}
}
