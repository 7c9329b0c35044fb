/*
 * Destroys the parent object when a Player-tagged collider enters this trigger, removing the whole
 * pickup.
 */
using UnityEngine;

namespace Assets._Project.Scripts.Artifacts {
    [RequireComponent(typeof(Collider))]
    class NecklaceArtifact : MonoBehaviour {
        void OnTriggerEnter(Collider collider) {
            if (collider.gameObject.tag == "Player") {
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
