/*
 * Behavior Designer action that calls ChasePlayer on the target's Player, passing this agent's
 * object name, and then succeeds. Like the attack task, it caches the Player after the first
 * successful lookup. It fails while Target has no Player.
 */
using Assets._Project.Scripts.Misc;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace Assets._Project.Scripts.Behaviours {
    [TaskDescription("Chase enemy")]
    [TaskCategory("ProjectTasks")]
    [TaskName("Chase enemy")]
    public class ChasePlayerBehaviourTask : Action {
        [RequiredField]
        public SharedTransform Target;
        private Player player;

        public override TaskStatus OnUpdate() {
            if (player == null) {
                player = Target.Value.GetComponent<Player>();
            }

            if (player == null) {
                return TaskStatus.Failure;
            }

            player.ChasePlayer(transform.name);
            return TaskStatus.Success;
        }
    }
}
