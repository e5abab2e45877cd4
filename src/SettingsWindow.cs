/*
 * Mirrors the subtitle and glare settings kept in myDB onto two toggles and writes toggle changes
 * back. Turning glare on disables the dirt, scan and reflection images and the fisheye and
 * vignetting effects; turning it off re-enables them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;
[Serializable]
public class SettingsWindow : MonoBehaviour
{
	public NewUIDatabase myDB;
	public Toggle mytoggle;
	public Toggle glareToggle;
	public Image dirtImage;
	public RawImage reflectionImage;
	public Image scanImage;
	public Fisheye fishEye;
	public Vignetting chroma;
	/// <summary>
	/// Cleared in every Update, so RefreshSettings copies from myDB at most once per frame.
	/// </summary>
	public bool alreadyRefreshedThisFrame;
	public virtual void Start()
	{
	}
	public virtual void OnEnable()
	{
		RefreshSettings();
	}
	public virtual void Update()
	{
		alreadyRefreshedThisFrame = false;
	}
	public virtual void ChangeSubsOption()
	{
		myDB.subtitlesEnabled = mytoggle.isOn;
	}
	public virtual void RefreshSettings()
	{
		if (!alreadyRefreshedThisFrame)
		{
			alreadyRefreshedThisFrame = true;
			mytoggle.isOn = myDB.subtitlesEnabled;
			glareToggle.isOn = myDB.glareEnabled;
		}
	}
	public virtual void ChangeGlareoption()
	{
		myDB.glareEnabled = glareToggle.isOn;
		if (glareToggle.isOn)
		{
			dirtImage.enabled = false;
			scanImage.enabled = false;
			fishEye.enabled = false;
			chroma.enabled = false;
			reflectionImage.enabled = false;
		}
		else
		{
			dirtImage.enabled = true;
			scanImage.enabled = true;
			fishEye.enabled = true;
			chroma.enabled = true;
			reflectionImage.enabled = true;
		}
	}
}
