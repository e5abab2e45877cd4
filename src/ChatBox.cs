/*
 * Runs a scripted chat in which the player can type only prefixes of the acceptable answers.
 * ValidateInput filters keystrokes, and SubmitChat maps the typed text to an answer and its yes/no
 * flag. runChat then uses state to schedule a reply step in waitingForResponse, due at
 * waitTilTime. Update plays that step once the time passes: it writes lines through AddText, often
 * schedules the next step, and logs off or on along the way. reboot is how a logged-off chat
 * resumes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatBox : MonoBehaviour {
	public Light faceLight;
	public AudioSource chimeSFX;
	public string[] acceptableStrings;
	/// <summary>
	/// Parallel to acceptableStrings: entry i says whether answer i counts as yes.
	/// </summary>
	public bool[] acceptableStringsBooleans;
	public Text returnText0;
	public Text returnText;
	public Text returnText2;
	public Text returnText3;
	public Text returnText4;
	/// <summary>
	/// Values set in this class are FirstPing, SecondPing, MotherQuestion, Parked, Finished,
	/// FinishedUnsatisfied, NeedsReboot and LockedOff. Only the first three change how runChat
	/// reacts.
	/// </summary>
	public string state = "FirstPing";
	public float waitTilTime;
	/// <summary>
	/// 0 means no pending step. 99 means waiting for reboot, which Update never acts on.
	/// </summary>
	public int waitingForResponse;
	public InputField myInputField;
	public Image userOfflineMsg;
	public Button myChatButton;
	public bool firstTime = true;
	/// <summary>
	/// Count of rows written so far. It sets each new row's vertical position and the container
	/// height.
	/// </summary>
	public int lines;
	public Image myTextContainer;
	public Text textPrefab;
	/// <summary>
	/// Counts second pings so the ping and its follow-up reply vary in wording.
	/// </summary>
	public int secondPingText;
	public EmotionManager myEmotionManager;
	public EnvironmentAudioManager myEnvSound;
	void Start () {
		// Every typed character passes through ValidateInput before it reaches the field.
		myInputField.onValidateInput = ValidateInput;
	}

	void OnEnable () {
		BoostLight ();
	}
	
	void Update () {
		// On the first frame the opening question is posted and the field gets focus.
		if (firstTime == true) {
			AddText("SB: Como está indo aí?",Color.red);
			AddText("Terminou?",Color.red);

			chimeSFX.Play();
			FocusInput();
			firstTime = false;
		}
		// Steps: 1 asks the question; 2 and 12 park and chain to 5; 3 and 4 close and chain to 6;
		// 5 logs off awaiting reboot; 6 logs off for good; 7 logs on; 8 sends a second ping.
		if (waitingForResponse > 0 && Time.time > waitTilTime) {
			if (waitingForResponse == 1) {
				AddText("SB: Bom. Então... você acha que",Color.red);
				AddText("entende por que sua mãe fez",Color.red);
				AddText("o que ela fez?",Color.red);
				myInputField.interactable = true;
				state = "MotherQuestion";
				waitingForResponse = 0;
				myEmotionManager.Flare ();
				myEmotionManager.DuckTo (0.8f);
				chimeSFX.Play();
				FocusInput();
			} else if (waitingForResponse == 2) {
				AddText("SB: Ok. Vou esperar um pouco mais.",Color.red);
				AddText("Me chama quando estiver pronta.",Color.red);
				state = "Parked";
				chimeSFX.Play();
				// Parking chains into step 5 one second later, which logs off.
				waitingForResponse = 5;
				waitTilTime = Time.time+1f;
			} else if (waitingForResponse == 12) {
				// secondPingText was already incremented in step 8, so this reply matches the ping
				// that was just sent. Counts above 6 use the default line.
				if (secondPingText == 1) 
					AddText("SB: Ok. Leve o tempo que precisar.",Color.red);
				else if (secondPingText == 2)
					AddText("SB: Me chama quando terminar.",Color.red);
				else if (secondPingText == 3)
					AddText("SB: Ok! Me chama quando estiver pronta.",Color.red);
				else if (secondPingText == 4)
					AddText("SB: Ok... Me avise.",Color.red);
				else if (secondPingText == 5)
					AddText("SB: Ok!",Color.red);
				else if (secondPingText == 6)
					AddText("SB: Ok...",Color.red);
				else 
					AddText("SB: Ok",Color.red);
				state = "Parked";
				chimeSFX.Play();
				waitingForResponse = 5;
				waitTilTime = Time.time+1f;
			} else if (waitingForResponse == 3) {
				AddText("SB: Estou feliz, Sarah. Estarei esperando",Color.red);
				AddText("do lado de fora. Deslogue e podemos",Color.red);
				AddText("nos encontrar na estrada.",Color.red);
				state = "Finished";
				chimeSFX.Play();
				waitingForResponse = 6;
				waitTilTime = Time.time+1f;
			} else if (waitingForResponse == 4) {
				AddText("SB: Isso é compreensível, Sarah.",Color.red);
				AddText("Você sempre pode voltar?",Color.red);
				AddText("Estarei do lado de fora. Deslogue",Color.red);
				AddText("e me encontre na estrada.",Color.red);
				chimeSFX.Play();
				state = "FinishedUnsatisfied";
				waitingForResponse = 6;
				waitTilTime = Time.time+1f;
			} else if (waitingForResponse == 5) {
				AddText("<Aguardando>",Color.grey);
				state = "NeedsReboot";
				// Update has no branch for 99, so the chat idles here until reboot changes it to
				// 7.
				waitingForResponse = 99;
				//reboot system prompt
				LogOff ();
			} else if (waitingForResponse == 6) {
				AddText("<Aguardando>",Color.grey);
				state = "LockedOff";
				// Setting 0 leaves nothing pending, and reboot only shows the offline image in
				// this state.
				waitingForResponse = 0;
				LogOff ();
			} else if (waitingForResponse == 7) {
				LogOn ();
				myInputField.interactable = false;
				// Input stays disabled for two seconds before step 8 enables it and pings.
				waitTilTime = Time.time+2f;
				waitingForResponse = 8;
			} else if (waitingForResponse == 8) {
				myInputField.gameObject.SetActive(true);
				myInputField.interactable = true;
				// The count is bumped before the wording is chosen, so the first ping uses the
				// first wording and the seventh onward uses the default.
				secondPingText++;
				if (secondPingText == 1)
					AddText("SB: Hei. Terminou?",Color.red);
				else if (secondPingText == 2)
					AddText("SB: Hei. Acabou?",Color.red);
				else if (secondPingText == 3)
					AddText("SB: Tudo pronto?",Color.red);
				else if (secondPingText == 4)
					AddText("SB: ...Pronto?",Color.red);
				else if (secondPingText == 5)
					AddText("SB: Você terminou?",Color.red);
				else if (secondPingText == 6)
					AddText("SB: ...Acabou?",Color.red);
				else 
					AddText("SB: Pronto?",Color.red);
				chimeSFX.Play ();
				waitingForResponse = 0;
				state = "SecondPing";
				FocusInput();
			}
		}
	}

	public void FocusInput() {
		// Selecting the field and then activating it puts keystrokes straight into the field.
		myInputField.Select();
		myInputField.ActivateInputField();
	}

	public void LogOff() {
		myInputField.interactable = false;
		myChatButton.gameObject.SetActive(true);
	}

	public void LogOn() {
		myInputField.gameObject.SetActive(true);
		myInputField.interactable = true;
		myChatButton.gameObject.SetActive(false);
	}

	public void reboot() {
		// Only a chat parked at 99 resumes, through step 7. LockedOff shows the offline image
		// instead, and any other state is left as it is.
		if (waitingForResponse == 99) {
			waitingForResponse = 7;
		}
		if (state == "LockedOff") {
			userOfflineMsg.gameObject.SetActive(true);
		}
	}

	public char ValidateInput(string text, int charIndex, char addedChar) {
		// Typed characters are lowercased, so an entry in acceptableStrings matches only through
		// its lowercase characters.
		addedChar = addedChar.ToString().ToLower()[0];
		foreach (string str in acceptableStrings) {
			// The character is kept only if text plus it is still a proper prefix of some entry.
			// For example, with entry "yes" and text "ye", 's' passes and 'x' does not.
			if (str.Length > text.Length) {
				if (str.Substring(0,text.Length) == text && 
				addedChar == str[text.Length]) {
					myEnvSound.lastChar = addedChar;
					return addedChar;
				}
			}
		}
		// Returning '\0' makes the InputField drop the character.
		return '\0';
	}

	public void MakeNoise() {
		myEnvSound.PlayKeyboardClick();
	}

	public void SubmitChat() {
		string t = myInputField.text;
		// An empty submission does nothing.
		if (t != string.Empty) {
			myEnvSound.EnterKey();
				bool foundAnySimilarStrings = false;
				string bestMatchStr = string.Empty;
				int bestMatchIndex = 0;
				int j = 0;
				int foundAnySimilarStringsIndex = 0;
				bool isYes;
				// An exact match blocks later partial matches. Without one, the last entry that
				// contains t wins; for example, with entries "no" and "not now", typing "no" picks
				// index 0, while "now" picks index 1.
				foreach (string str in acceptableStrings) {
					if (t == str) {
						foundAnySimilarStrings = true;
						foundAnySimilarStringsIndex = j;
					} else if (!foundAnySimilarStrings) {
						if (str.Contains(t)) {
							bestMatchStr = str;
							bestMatchIndex = j;
						} 
					}
					j++;
				}
				// If nothing matched, t becomes empty and answer 0's flag is used.
				if (!foundAnySimilarStrings) {
					t = bestMatchStr;
					foundAnySimilarStringsIndex = bestMatchIndex;
				}
				// acceptableStringsBooleans must be at least as long as acceptableStrings.
				isYes = acceptableStringsBooleans[foundAnySimilarStringsIndex];
				myInputField.text = string.Empty;
				myInputField.interactable = false;
				// The prefix ends in a colon, so AddText splits it off as the speaker label.
				runChat(isYes,"Arquivo_PC: "+t);
		}
	}

	/// <summary>
	/// Echoes the player's line, then schedules a step from the current state and the yes flag. The
	/// delay is 4 s for yes and 2 s for no at a ping, and 3.5 s after MotherQuestion. Any other
	/// state only echoes.
	/// </summary>
	public void runChat(bool saidYes,string text) {
		AddText(text,Color.blue);
		if (state == "FirstPing") {
			if (saidYes == true) {
				waitingForResponse = 1;
				waitTilTime = Time.time+4f;
				myInputField.interactable = false;
			} else {
				waitingForResponse = 2;
				waitTilTime = Time.time+2f;
				myInputField.interactable = false;
			}
		} if (state == "SecondPing") {
			if (saidYes == true) {
				waitingForResponse = 1;
				waitTilTime = Time.time+4f;
				myInputField.interactable = false;
			} else {
				waitingForResponse = 12;
				waitTilTime = Time.time+2f;
				myInputField.interactable = false;
			}
		} else if (state == "MotherQuestion") {
			if (saidYes == true) {
				waitingForResponse = 3;
				waitTilTime = Time.time+3.5f;
				myInputField.interactable = false;
			} else {
				waitingForResponse = 4;
				waitTilTime = Time.time+3.5f;
				myInputField.interactable = false;
			}
		}
	}

	/// <summary>
	/// Text up to and including the first colon becomes a speaker label drawn in color. The full
	/// line is drawn dark grey, unless color is grey. Both go at y = lines·-25 - 10; for example,
	/// the fourth row (lines = 3) sits at -85.
	/// </summary>
	public void AddText(string text,Color color) {
		string speaker = null;
		if (text.Contains(":")) {
			speaker = text.Substring(0,text.IndexOf(":")+1);
		}else {
			speaker = string.Empty;
		}
		Text myText = null;
		Text myText0=null;
		myText = Instantiate(textPrefab);
		myText.text = text;
		if (color != Color.grey)
			myText.color = new Color(.2f,.2f,.2f,1f);
		else
			myText.color = Color.grey;
		myText.transform.SetParent(myTextContainer.transform,false);
		float newx = 10;
		Vector2 v2p = myText.rectTransform.anchoredPosition;
		v2p.x = newx;
		myText.rectTransform.anchoredPosition = v2p;
		float newy = lines*-25 -10;
		Vector2 v2p2 = myText.rectTransform.anchoredPosition;
		v2p2.y = newy;
		myText.rectTransform.anchoredPosition = v2p2;

		if (speaker != string.Empty) {
			myText0 = Instantiate(textPrefab);
			myText0.text = speaker;
			myText0.color = color;
			myText0.transform.SetParent(myTextContainer.transform,false);
			myText0.gameObject.transform.SetAsLastSibling();
			float newx0 = 10;
			Vector2 v2p0 = myText0.rectTransform.anchoredPosition;
			v2p0.x = newx0;
			myText0.rectTransform.anchoredPosition = v2p0;
			float newy0 = lines*-25 -10;
			Vector2 v2p02 = myText0.rectTransform.anchoredPosition;
			v2p02.y = newy0;
			myText0.rectTransform.anchoredPosition = v2p02;
		}
		// The container grows to max(144, lines·25 + 10) tall, for example 135 stays 144 and 10
		// lines give 260, and the scroll view gets a large vertical push.
		lines++;
		
		((RectTransform)myTextContainer.GetComponent(typeof(RectTransform))).sizeDelta = new Vector2(300,Mathf.Max (144,(lines*25)+10));
		((ScrollRect)myTextContainer.gameObject.transform.parent.GetComponent(typeof(ScrollRect))).velocity = new Vector2(0,10000);
	}

	/// <summary>
	/// Red and blue lines step lines back first, so they reuse the previous row's slot. For
	/// example, with lines = 5 a red line lands at -110 and lines returns to 5. There is no speaker
	/// split, and color is used as given.
	/// </summary>
	public void ReloadAddText(string text,Color color) {
		if (color == Color.red || color == Color.blue) {
			lines--;
		}
		Text myText = null;
		myText = Instantiate(textPrefab);
		myText.text = text;
		myText.color = color;
		myText.transform.SetParent(myTextContainer.transform,false);
		float newx = 10;
		Vector2 v2p = myText.rectTransform.anchoredPosition;
		v2p.x = newx;
		myText.rectTransform.anchoredPosition = v2p;
		float newy = lines*-25 -10;
		Vector2 v2p2 = myText.rectTransform.anchoredPosition;
		v2p2.y = newy;
		myText.rectTransform.anchoredPosition = v2p2;

		lines++;
		
		((RectTransform)myTextContainer.GetComponent(typeof(RectTransform))).sizeDelta = new Vector2(300,Mathf.Max (144,(lines*25)+10));
		((ScrollRect)myTextContainer.gameObject.transform.parent.GetComponent(typeof(ScrollRect))).velocity = new Vector2(0,10000);
	}

	/// <summary>
	/// Only changes the LightFlicker parameters; DimLight also sets the intensity directly.
	/// </summary>
	public void BoostLight() {
		((LightFlicker)faceLight.GetComponent(typeof(LightFlicker))).baseLight = 0.1f;
		((LightFlicker)faceLight.GetComponent(typeof(LightFlicker))).delta = 0.5f;
	}

	public void DimLight() {
		faceLight.intensity = 0.15f;
		((LightFlicker)faceLight.GetComponent(typeof(LightFlicker))).baseLight = 0.15f;
		((LightFlicker)faceLight.GetComponent(typeof(LightFlicker))).delta = 0.15f;
	}
}
