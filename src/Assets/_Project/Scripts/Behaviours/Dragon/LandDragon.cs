/*
 * Action that sets this object's height to zero, keeps its x and z, and succeeds in one update.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace Assets._Project.Scripts.Behaviours.Dragon {
    [TaskDescription("LandDragon")]
    [TaskCategory("Movement")]
    public class LandDragon : Action {
        public override TaskStatus OnUpdate() {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0, gameObject.transform.position.z);
            return TaskStatus.Success;
        }
    }
}
