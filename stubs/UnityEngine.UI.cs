// Stand-in for Unity's UI and its events (not Unity itself): only the members the scripts call,
// plus Type, Click and the renderer's lines, through which the host hands on the user's input.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		List<Action> listeners = new List<Action>();

		public void AddListener(Action call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (Action call in listeners.ToArray())
			{
				call();
			}
		}
	}

	public class UnityEvent<T>
	{
		List<Action<T>> listeners = new List<Action<T>>();

		public void AddListener(Action<T> call)
		{
			listeners.Add(call);
		}

		public void Invoke(T value)
		{
			foreach (Action<T> call in listeners.ToArray())
			{
				call(value);
			}
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		internal override void Added()
		{
			if (GetComponent<CanvasRenderer>() == null)
			{
				gameObject.AddComponent<CanvasRenderer>();
			}
		}

		public RectTransform rectTransform
		{
			get { return (RectTransform)transform; }
		}

		public CanvasRenderer canvasRenderer
		{
			get { return GetComponent<CanvasRenderer>(); }
		}

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			canvasRenderer.FadeAlpha(alpha, duration);
		}
	}

	/// <summary>Each new text it shows on an active object prints as "name: text".</summary>
	public class Text : Graphic
	{
		string shown = "";

		public string text
		{
			get { return shown; }
			set
			{
				PlayerLoop.ShowText(this, shown, value);
				shown = value;
			}
		}
	}

	public class Image : Graphic
	{
		public Sprite overrideSprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;

		public void Select()
		{
			EventSystem.current.currentSelectedGameObject = gameObject;
		}
	}

	public class Button : Selectable
	{
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;

		/// <summary>A change fires onValueChanged.</summary>
		public bool isOn
		{
			get { return on; }
			set
			{
				if (value != on)
				{
					on = value;
					onValueChanged.Invoke(on);
				}
			}
		}

		/// <summary>What a user's click on the toggle does.</summary>
		public void Click()
		{
			if (interactable && gameObject.activeInHierarchy)
			{
				isOn = !isOn;
			}
		}
	}

	public class InputField : Selectable
	{
		public delegate char OnValidateInput(string text, int charIndex, char addedChar);

		public class OnChangeEvent : UnityEvent<string>
		{
		}

		public OnValidateInput onValidateInput;
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		string shown = "";

		public string text
		{
			get { return shown; }
			set
			{
				PlayerLoop.ShowText(this, shown, value);
				shown = value;
			}
		}

		public void ActivateInputField()
		{
			Select();
		}

		/// <summary>
		/// What typing does: each character goes through onValidateInput ('\0' drops it), '\b'
		/// deletes the last one; onValueChanged follows each accepted key.
		/// </summary>
		public void Type(string keys)
		{
			foreach (char key in keys)
			{
				if (!interactable || !gameObject.activeInHierarchy)
				{
					return;
				}
				if (key == '\b')
				{
					if (text.Length == 0)
					{
						continue;
					}
					text = text.Substring(0, text.Length - 1);
				}
				else
				{
					char c = onValidateInput == null ? key : onValidateInput(text, text.Length, key);
					if (c == '\0')
					{
						continue;
					}
					text = text + c;
				}
				onValueChanged.Invoke(text);
			}
		}
	}

	public class ScrollRect : Behaviour
	{
		public Vector2 velocity;
	}
}
