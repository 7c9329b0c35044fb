/*
 * Bronze coin pickup. When a Player-tagged collider touches it, it adds 10 experience to that
 * player's ExperienceManager and plays its clip at the coin's position. The first coin of any kind
 * also shows the localized coins notice for 7 seconds, and a flag shared through
 * NotificationManager stops it from showing again. Then the coin destroys its own object.
 */
using Assets._Project.Scripts.Misc;
using SmartLocalization;
using UnityEngine;

namespace Assets._Project.Scripts.Artifacts {
    [RequireComponent(typeof(Collider))]
    class CoinBronzeArtifact : MonoBehaviour {
	    [SerializeField] private AudioClip audio;

        void OnTriggerEnter(Collider collider) {
            if (collider.gameObject.tag == "Player") {
                collider.gameObject.GetComponent<ExperienceManager>().AddExperience(10);
                // PlayClipAtPoint plays on a temporary source, so the sound outlives the Destroy
                // below.
                AudioSource.PlayClipAtPoint(audio, transform.position);

                if (!NotificationManager.Instance.IsPlayerNotifiedAboutCoins) {
                    NotificationManager.Instance.Notify(LanguageManager.Instance.GetTextValue(NotificationManager.CoinsNotificationHeader), LanguageManager.Instance.GetTextValue(NotificationManager.CoinsNotificationText), 7f);
                    NotificationManager.Instance.IsPlayerNotifiedAboutCoins = true;
                }
                Destroy(transform.gameObject);
            }
        }
    }
}
