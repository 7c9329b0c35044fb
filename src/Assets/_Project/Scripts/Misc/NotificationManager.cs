/*
 * Exposes itself through the static Instance set in Awake, so callers can queue a header, a text
 * and a duration with Notify. Callers such as the statue and obelisk areas pass the string
 * constants to LanguageManager.GetTextValue before calling. ShowNotification copies the first
 * queued item into the two Text fields, activates the panel and dequeues it. ProcessNotifyEnd then
 * hides the panel after that item's duration and chains to the next one. Awake must run before any
 * Notify call, because both Instance and the list are created there.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._Project.Scripts.Misc
{
	/// <summary>
	/// Queues notifications and shows them one at a time. isShowing stays set from a shown item
	/// through the one-second gap before the next.
	/// </summary>
	public class NotificationManager : MonoBehaviour
	{
		[SerializeField]
		private Text headerField;
		[SerializeField]
		private Text textField;
		[SerializeField]
		private GameObject notification;
		public const string CoinsNotificationHeader = "CoinsNotificationHeader";
		public const string CoinsNotificationText = "CoinsNotificationText";
		public bool IsPlayerNotifiedAboutPoisonElement { get; set; }

		public const string ColdElementNotificationText = "ColdElementNotificationText";
		public const string ColdElementNotificationHeader = "ColdElementNotificationHeader";

		public bool IsPlayerNotifiedAboutColdElement { get; set; }


		public const string HasArtifactFinalBattle = "HasArtifactFinalBattle";

		public const string FireElementNotificationText = "FireElementNotificationText";
		public const string FireElementNotificationHeader = "FireElementNotificationHeader";

		

		public bool IsPlayerNotifiedAboutFireElement { get; set; }
		public bool IsPlayerNotifiedAboutCoins { get; set; }

		public const string PoisonElementNotificationText = "PoisonElementNotificationText";
		public const string PoisonElementNotificationHeader = "PoisonElementNotificationHeader";

		public const string ShootingHeader = "ShootingHeader";
		public const string ShootingText = "ShootingText"; 

		public const string ShootingTextSorceress = "ShootingTextSorceress";

		public const string WalkingHeader = "WalkingHeader";
		public const string WalkingText = "WalkingText";

		public const string IntroHeader = "IntroHeader";
		public const string IntroHeaderSorceress = "IntroHeaderSorceress";
		public const string IntroText = "IntroText";

		public const string InfoHeader = "InfoHeader";
		public const string ObeliskText = "ObeliskText";
		public const string GoldenStatueText = "GoldenStatueText";
		public const string GoldenStatuePickupText = "GoldenStatuePickupText";

		public const string LevelUp = "LevelUp";
		public const string WellDone = "WellDone";
		public const string ShootingSpeedIncreasedOnPercents = "ShootingSpeedIncreasedOnPercents";
		public const string ShootingSpeedIncreasedOnPercentsSorceress = "ShootingSpeedIncreasedOnPercentsSorceress";
		public const string ProjectileSpeedIncreasedOnPercents = "ProjectileSpeedIncreasedOnPercents";
		public const string ShootingDamageIncreasedOnPercents = "ShootingDamageIncreasedOnPercents";
		public const string ShootingDamageIncreasedOnPercentsSorceress = "ShootingDamageIncreasedOnPercentsSorceress";
		public const string PlayerMaxHealthIncreased = "PlayerMaxHealthIncreased";
		public const string PlayeRunSpeedIncreased = "PlayeRunSpeedIncreased";

		public const string CompletedLevel1 = "CompletedLevel1";

		List<Notification> notifications;
		bool isShowing;

		// Use this for initialization
		void Awake()
		{
			// If several instances exist, the last Awake wins, and Instance stays null until some
			// Awake runs.
			Instance = this;
			notifications = new List<Notification>();
		}

		public static NotificationManager Instance { get; private set; }

		/// <summary>
		/// time is the number of seconds the item stays visible, passed on to WaitForSeconds.
		/// </summary>
		public void Notify(string header, string text, float time)
		{
			var newNotification = new Notification
			{
				Header = header,
				Time = time,
				Text = text
			};
			notifications.Add(newNotification);
			// While a notification is visible or the gap after it runs, new ones only join the
			// queue. The running end coroutine will show them in order.
			if (!isShowing)
			{
				ShowNotification();
			}
		}
		void ShowNotification()
		{
			// The list must not be empty here: Notify has just added an item, and ProcessNotifyEnd
			// checks Any first.
			var notif = notifications[0];
			headerField.text = notif.Header;
			textField.text = notif.Text;
			notification.SetActive(true);
			// This is set before the coroutine starts, so any Notify call made during display only
			// enqueues.
			isShowing = true;
			// Items are removed when shown, so the list holds only the ones still waiting.
			notifications.RemoveAt(0);
			StartCoroutine(ProcessNotifyEnd(notif.Time));
		}

		IEnumerator ProcessNotifyEnd(float time)
		{
			// For example, with time 4 from the statue area the panel hides after 4 s and the next
			// item appears 1 s later, so starts are 5 s apart.
			yield return new WaitForSeconds(time);
			notification.SetActive(false);
			if (notifications.Any())
			{
				yield return new WaitForSeconds(1);
				ShowNotification();
			}
			else
			{
				// This is cleared only once the queue is empty, so the next Notify shows its item
				// at once.
				isShowing = false;
			}
		}
	}

	/// <summary>
	/// Holds one queued message, and Time is its display duration in seconds.
	/// </summary>
	public class Notification
	{
		public string Header { get; set; }
		public string Text { get; set; }
		public float Time { get; set; }
	}
}
