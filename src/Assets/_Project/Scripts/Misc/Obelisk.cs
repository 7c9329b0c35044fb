/*
 * Queues a localized info notification for two seconds the first time a collider tagged Player
 * enters this trigger. isNotifiedPlayer then ignores later entries.
 */
using SmartLocalization;
using UnityEngine;

namespace Assets._Project.Scripts.Misc
{
	[RequireComponent(typeof(Collider))]
	class Obelisk : MonoBehaviour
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
				NotificationManager.Instance.Notify(LanguageManager.Instance.GetTextValue(NotificationManager.InfoHeader), LanguageManager.Instance.GetTextValue(NotificationManager.ObeliskText), 2f);
				isNotifiedPlayer = true;
			}
		}
	}
}
