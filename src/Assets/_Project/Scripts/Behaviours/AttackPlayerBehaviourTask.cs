/*
 * Behavior Designer action that calls DamagePlayer with Damage on the Player held by Target each
 * time it runs, then succeeds at once. The Player component is looked up on the first run and
 * cached. While Target carries no Player, the task fails and retries the lookup on the next run.
 */
using Assets._Project.Scripts.Misc;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace Assets._Project.Scripts.Behaviours {
    [TaskDescription("Attack enemy")]
    [TaskCategory("ProjectTasks")]
    [TaskName("Atrack enemy")]
    public class AttackPlayerBehaviourTask : Action {
        [RequiredField]
        public SharedTransform Target;
        [RequiredField]
        public SharedFloat Damage = 20;

        private Player player;

        public override TaskStatus OnUpdate() {
            // Once cached, this Player is kept even if Target later holds another transform.
            if (player == null) {
                player = Target.Value.GetComponent<Player>();
            }

            if (player == null) {
                return TaskStatus.Failure;
            }

            player.DamagePlayer(Damage.Value);
            return TaskStatus.Success;
        }
    }
}
