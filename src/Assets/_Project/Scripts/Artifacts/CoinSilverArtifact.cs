/*
 * Silver coin pickup. A Player-tagged collider that enters gets 50 experience, and the coin clip
 * plays where the coin was. If no coin has shown the localized notice yet, it is displayed for 7
 * seconds. The coin object then removes itself.
 */
using Assets._Project.Scripts.Misc;
using SmartLocalization;
using UnityEngine;

namespace Assets._Project.Scripts.Artifacts {
    [RequireComponent(typeof(Collider))]
    class CoinSilverArtifact : MonoBehaviour {
	    [SerializeField] private AudioClip audio;

        void OnTriggerEnter(Collider collider) {
            if (collider.gameObject.tag == "Player") {
                collider.gameObject.GetComponent<ExperienceManager>().AddExperience(50);
                AudioSource.PlayClipAtPoint(audio, transform.position);

                if (!NotificationManager.Instance.IsPlayerNotifiedAboutCoins) {
                    NotificationManager.Instance.Notify(LanguageManager.Instance.GetTextValue(NotificationManager.CoinsNotificationHeader), LanguageManager.Instance.GetTextValue(NotificationManager.CoinsNotificationText), 7f);
                    // The flag is set after Notify so that later coins of any type skip this
                    // branch.
                    NotificationManager.Instance.IsPlayerNotifiedAboutCoins = true;
                }
                Destroy(transform.gameObject);
            }
        }
    }
}
