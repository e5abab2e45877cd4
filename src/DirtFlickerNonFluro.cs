/*
 * Flickers an Image's alpha every frame from two sine-times-cosine waves. sin·cos(2x) swings from
 * -1 to 1, so the main wave spans 2·min - max up to max. The second wave adds up to ±semiDelta,
 * and alpha is not clamped.
 */
using UnityEngine;
using UnityEngine.UI;

public class DirtFlickerNonFluro : MonoBehaviour {
	public float max = 1;
	public float min;
	public float semiDelta = 0.100f;
	public float speed = 10;
	public float semiSpeed= 10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Image image = (Image) GetComponent(typeof(Image));
		float flick1 = Mathf.Sin(Time.time * speed) *  Mathf.Cos(Time.time * 2* speed) *  (max-min) + min;
		float flick2 = Mathf.Sin(Time.time * semiSpeed) *  Mathf.Cos(Time.time * 2* semiSpeed) *  semiDelta;
		float alpha = flick1 + flick2;
		image.color = new Color (image.color.r,image.color.g,image.color.b,alpha);
	}
}
