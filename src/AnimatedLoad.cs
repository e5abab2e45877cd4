/*
 * Shows a loading label with zero to three trailing dots that change about once a second while a
 * scene loads in the background. Update starts the loading coroutine only once, guarded by
 * startedLoad. The coroutine then polls the async operation each frame until it reports done,
 * writing the label to the Text component on the same object.
 */
using UnityEngine;
using System.Collections;
 
public class AnimatedLoad : MonoBehaviour {
	public float addedtime;
	public int dots;
	public bool startedLoad;
	public AsyncOperation async;

	// Use this for initialization
	void Start () {
	
	}
	
	IEnumerator LoadTheGame () {
		async = Application.LoadLevelAsync("BROKEN_SCENE");
		print ("Started load!");
		while (!async.isDone) {
			addedtime += Time.deltaTime;
			print (addedtime);
			// Resetting to zero instead of subtracting 1.0 drops the leftover time, so each step
			// takes slightly more than a second.
			if (addedtime > 1.0f) {
				addedtime = 0f;
				dots++;
				// dots runs 1, 2, 3, 0, 1 and so on; at 0 the bare word is shown.
				if (dots>3) {
					dots = 0;
				}
				string textforscreen = null;
				if (dots == 0) {
					textforscreen = "Carregando";
				}
				if (dots== 1) {
					textforscreen = "Carregando.";
				}
				if (dots == 2) {
					textforscreen = "Carregando..";
				}
				if (dots == 3) {
					textforscreen = "Carregando...";
					
				}
				((UnityEngine.UI.Text)GetComponent(typeof(UnityEngine.UI.Text))).text = textforscreen;
			}
			yield return null; 
		}
	}
	
	
	// Update is called every frame, if the MonoBehaviour is enabled.
	void Update () {
		if (!startedLoad) {
			print ("Requesting load!");
			startedLoad = true;
			StartCoroutine(LoadTheGame());
			print("Requesting load! (BACK)");
		}
	}
}
