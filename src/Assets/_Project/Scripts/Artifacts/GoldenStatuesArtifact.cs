/*
 * When the player touches the trigger, HasArtifact is set on the Player component of the object
 * named Player. That object is found by name, not taken from the collider. The trigger then shows
 * the localized statue info notice for 4 seconds and destroys the parent object.
 */
using Assets._Project.Scripts.Misc;
using SmartLocalization;
using UnityEngine;

namespace Assets._Project.Scripts.Artifacts {
    [RequireComponent(typeof(Collider))]
    class GoldenStatuesArtifact : MonoBehaviour {
        void OnTriggerEnter(Collider collider) {
            if (collider.gameObject.tag == "Player") {
                GameObject.Find("Player").GetComponent<Player>().HasArtifact = true;
                NotificationManager.Instance.Notify(LanguageManager.Instance.GetTextValue(NotificationManager.InfoHeader), LanguageManager.Instance.GetTextValue(NotificationManager.GoldenStatuePickupText), 4f);
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
