// Stand-in for Behavior Designer's task API: Task, Action, TaskStatus and the task attributes.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    /// <summary>
    /// The library's enum also has Inactive, listed first; here Failure is the default value.
    /// </summary>
    public enum TaskStatus
    {
        Failure,
        Success,
        Running
    }

    public abstract class Task
    {
        protected GameObject gameObject { get; private set; }
        protected Transform transform => gameObject.transform;

        internal void Bind(GameObject owner)
        {
            gameObject = owner;
        }

        protected T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public virtual void OnAwake()
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }
    }

    public abstract class Action : Task
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TaskDescriptionAttribute : Attribute
    {
        public TaskDescriptionAttribute(string description)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TaskCategoryAttribute : Attribute
    {
        public TaskCategoryAttribute(string category)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TaskNameAttribute : Attribute
    {
        public TaskNameAttribute(string name)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : Attribute
    {
    }
}
