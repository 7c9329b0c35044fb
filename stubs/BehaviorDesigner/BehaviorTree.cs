// Stand-in for Behavior Designer's runner and shared variables. The tree is a plain sequence:
// each frame it runs the current task, goes to the next on Success and starts over after the
// last one or on Failure.
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class SharedVariable<T>
    {
        public T Value { get; set; }
    }

    public class SharedTransform : SharedVariable<Transform>
    {
    }

    public class SharedFloat : SharedVariable<float>
    {
        public static implicit operator SharedFloat(float value) => new SharedFloat { Value = value };
    }

    public class BehaviorTree : MonoBehaviour
    {
        public List<Task> Tasks = new List<Task>();
        int current;
        bool running;

        void Start()
        {
            foreach (var task in Tasks)
            {
                task.Bind(gameObject);
                task.OnAwake();
            }
        }

        void Update()
        {
            if (Tasks.Count == 0)
            {
                return;
            }
            var task = Tasks[current];
            if (!running)
            {
                task.OnStart();
                running = true;
            }
            var status = task.OnUpdate();
            if (status == TaskStatus.Running)
            {
                return;
            }
            running = false;
            current = status == TaskStatus.Success ? (current + 1) % Tasks.Count : 0;
        }
    }
}
