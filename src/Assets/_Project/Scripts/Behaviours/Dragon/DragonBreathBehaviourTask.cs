/*
 * Behavior Designer action that starts the dragon's fire breath and keeps reporting Running for
 * BreathTime seconds before it succeeds. OnAwake caches the Dragon component. Each OnStart sets a
 * deadline and passes the same duration to FireBreath, so the task and the effect end together.
 */
using BehaviorDesigner.Runtime.Tasks;
using System;
using Assets._Project.Scripts.Misc;
using UnityEngine;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

namespace Assets._Project.Scripts.Behaviours.Dragon {
    [TaskDescription("Dragon breath")]
    [TaskCategory("ProjectTasks")]
    [TaskName("Dragon breath")]
    public class DragonBreathBehaviourTask : Action {
        private Assets._Project.Scripts.Misc.Dragon dragon;
        private DateTime dateTill;

        public Single BreathTime = 5;

        public override void OnAwake() {
            dragon = GetComponent<Assets._Project.Scripts.Misc.Dragon>();
        }

        public override void OnStart() {
            // The deadline uses DateTime.UtcNow rather than game time, so Time.timeScale or a
            // pause does not stretch it.
            dateTill = DateTime.UtcNow.AddSeconds(BreathTime);
            dragon.FireBreath(BreathTime);
        }

        public override TaskStatus OnUpdate() {
            if (DateTime.UtcNow < dateTill) {
                return TaskStatus.Running;
            }

            return TaskStatus.Success;
        }
    }
}
