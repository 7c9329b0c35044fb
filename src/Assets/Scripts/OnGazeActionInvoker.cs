/*
 * Turns a pointer or gaze resting on a UI button into a timed press. OnMouseEnter records when the
 * hover began, and Update measures it each frame. After half a second the button shows hover
 * colors and a sound plays, and after ActivateTime seconds Activate calls Method by name on Object
 * through Invoke. With ActivateAlwaysWhileLooking set, the call instead repeats every ActivateTime
 * seconds while hovered. Start must run first, since every other method reads the Button it
 * fetches.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
	class OnGazeActionInvoker : MonoBehaviour
	{
		public Color DefaultColor = new Color32(222,199,170,255);
		public Color HoverColor = new Color32(222, 199, 170, 255);
		public Color PressedColor = new Color32(197,194,194,255);

		public Color buttonBackgroundDefaultColor = Color.white;
		public Color buttonBackgroundHoverColor = new Color32(126, 121, 121, 255);
		public Color buttonBackgroundPressedColor = new Color32(255, 255, 255,88);

		public MonoBehaviour Object;
		public string Method;

		public float ActivateTime;
		public bool DisableAfterPressed = true;
		public bool ActivateAlwaysWhileLooking;

		public AudioClip HoverAudio;
		public AudioClip ActionAudio;

		Image buttonBackgroundImage;

		DateTime? dateGazeEnter;
		Text text;

		Button button;
		bool setPressedRequest;

		DateTime? nextActionTime;

		void Start()
		{
			text = GetComponentInChildren<Text>();
			buttonBackgroundImage = GetComponent<Image>();
			button = GetComponent<Button>();
		}

		void Update()
		{

			if (!button.interactable)
			{
				return;
			}

			if (dateGazeEnter.HasValue)
			{
				if (ActivateAlwaysWhileLooking)
				{
					// The first call fires at once, and later ones wait until nextActionTime,
					// which is pushed ActivateTime seconds ahead after each call.
					if (!nextActionTime.HasValue || nextActionTime.HasValue && DateTime.UtcNow > nextActionTime)
					{
						Object.Invoke(Method, 0);
						nextActionTime = DateTime.UtcNow.AddSeconds(ActivateTime);
					}
					return;

				}

				var delta = (DateTime.UtcNow - dateGazeEnter.Value).TotalMilliseconds;

				// delta is in milliseconds, so dividing by 1000 compares seconds. For example,
				// with ActivateTime 2 the press fires once the hover passes 2000 ms.
				if (delta/1000 > ActivateTime)
				{
					Activate();
					return;
				}
				else if (!setPressedRequest && delta>500)
				{
					// setPressedRequest limits the hover feedback to once per hover, and
					// OnMouseExit resets it.
					setPressedRequest = true;
					if (text != null)
						text.color = HoverColor;
					if (buttonBackgroundImage != null)
						buttonBackgroundImage.color = buttonBackgroundHoverColor;

					if (HoverAudio != null)
					{
						AudioSource.PlayClipAtPoint(HoverAudio, Camera.main.transform.position);
					}
				}
			}
		}

		public void Activate()
		{
			if (!button.interactable)
			{
				return;
			}
			// Clearing the hover start, together with disabling the button, keeps Update from
			// firing again.
			this.dateGazeEnter = null;
			if (buttonBackgroundImage != null)
				buttonBackgroundImage.color = buttonBackgroundPressedColor;
			if (text != null)
				text.color = PressedColor;
			button.interactable = false;

			if (!DisableAfterPressed)
			{
				// The button becomes usable again one second later only when DisableAfterPressed
				// is false. The coroutine restores the text color but not the background.
				StartCoroutine(RestoreDefaultState());
			}
			Object.Invoke(Method, 0);
		}


		IEnumerator RestoreDefaultState()
		{
			yield return new WaitForSeconds(1);
			button.interactable = true;
			if (text != null)
				text.color = DefaultColor;
		}

		public void OnMouseEnter()
		{
			if (!button.interactable)
			{
				return;
			}
			dateGazeEnter = DateTime.UtcNow;
		}

		public void OnMouseExit()
		{
			// This is reset before the interactable check, so the next hover can replay the
			// feedback.
			setPressedRequest = false;
			if (!button.interactable)
			{
				return;
			}
			if (text != null)
				text.color = DefaultColor;
			buttonBackgroundImage.color = buttonBackgroundDefaultColor;
			dateGazeEnter = null;
		}
	}
}
