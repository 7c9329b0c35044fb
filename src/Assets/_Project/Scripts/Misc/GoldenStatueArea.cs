/*
 * Queues a localized info notification for four seconds the first time an object tagged Player
 * enters this trigger. isNotifiedPlayer then ignores every later entry.
 */
using SmartLocalization;
using UnityEngine;

namespace Assets._Project.Scripts.Misc
{
	[RequireComponent(typeof(Collider))]
	class GoldenStatueArea : MonoBehaviour
	{
		private bool isNotifiedPlayer;

		void OnTriggerEnter(Collider collider)
		{
			if (isNotifiedPlayer)
			{
				return;
			}
			if (collider.gameObject.tag == "Player")
			{
				NotificationManager.Instance.Notify(LanguageManager.Instance.GetTextValue(NotificationManager.InfoHeader), LanguageManager.Instance.GetTextValue(NotificationManager.GoldenStatueText), 4f);
				isNotifiedPlayer = true;
			}
		}


	}
}
