/*
 * Behavior Designer action that makes the dragon growl and succeeds in the same update. The Dragon
 * component is fetched once in OnAwake, so it must sit on this agent's object.
 */
using Assets._Project.Scripts.Misc;
using BehaviorDesigner.Runtime.Tasks;

namespace Assets._Project.Scripts.Behaviours.Dragon {
    [TaskDescription("Dragon growl")]
    [TaskCategory("ProjectTasks")]
    [TaskName("Dragon growl")]
    public class DragonGrowlBehaviourTask : Action {
        private Assets._Project.Scripts.Misc.Dragon dragon;

        public override void OnAwake() {
            dragon = GetComponent<Assets._Project.Scripts.Misc.Dragon>();
        }

        public override TaskStatus OnUpdate() {
            dragon.Growl();
            return TaskStatus.Success;
        }
    }
}
