/*
 * When a collider tagged Player enters this trigger, destroys the parent object, so the whole
 * pickup disappears.
 */
using UnityEngine;

namespace Assets._Project.Scripts.Artifacts {
    [RequireComponent(typeof(Collider))]
    class BinokularsArtifact : MonoBehaviour {
        void OnTriggerEnter(Collider collider) {
            if (collider.gameObject.tag == "Player") {
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
