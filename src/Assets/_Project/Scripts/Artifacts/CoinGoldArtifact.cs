/*
 * Gold coin pickup. It works like the bronze and silver coins but grants 100 experience. The
 * player's touch also plays the coin clip and raises the one-time coins notice, which is guarded
 * by the flag shared on NotificationManager. After that the coin's own object is destroyed, not
 * its parent.
 */
using Assets._Project.Scripts.Misc;
using SmartLocalization;
using UnityEngine;

namespace Assets._Project.Scripts.Artifacts {
    [RequireComponent(typeof(Collider))]
    class CoinGoldArtifact : MonoBehaviour {
	    [SerializeField] private AudioClip audio;

        void OnTriggerEnter(Collider collider) {
            if (collider.gameObject.tag == "Player") {
                collider.gameObject.GetComponent<ExperienceManager>().AddExperience(100);
                AudioSource.PlayClipAtPoint(audio, transform.position);

                // The shared flag means whichever coin is collected first shows the notice.
                if (!NotificationManager.Instance.IsPlayerNotifiedAboutCoins) {
                    NotificationManager.Instance.Notify(LanguageManager.Instance.GetTextValue(NotificationManager.CoinsNotificationHeader), LanguageManager.Instance.GetTextValue(NotificationManager.CoinsNotificationText), 7f);
                    NotificationManager.Instance.IsPlayerNotifiedAboutCoins = true;
                }
                Destroy(transform.gameObject);
            }
        }
    }
}
