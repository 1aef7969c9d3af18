// Stand-in for Behavior Designer's task base classes, task status and task attributes.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Inactive, Failure, Success, Running }

    /// <summary>A task of a tree; its Behavior binds it to its GameObject and calls the On* methods.</summary>
    public abstract class Task
    {
        protected GameObject gameObject;
        protected Transform transform;

        public Behavior Owner { get; private set; }

        /// <summary>
        /// Behavior Designer's Task also has hooks such as OnFixedUpdate, OnLateUpdate, OnPause and
        /// the collision and trigger callbacks; this stub has only these five, so an override of
        /// any other will not compile.
        /// </summary>
        public virtual void OnAwake() { }
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() => TaskStatus.Success;
        public virtual void OnEnd() { }
        public virtual void OnReset() { }

        protected T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal void Bind(Behavior owner)
        {
            Owner = owner;
            gameObject = owner.gameObject;
            transform = owner.transform;
        }
    }

    public abstract class Action : Task { }

    public abstract class Conditional : Task { }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskDescriptionAttribute : Attribute { public readonly string Description; public TaskDescriptionAttribute(string description) => Description = description; }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskCategoryAttribute : Attribute { public readonly string Category; public TaskCategoryAttribute(string category) => Category = category; }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskIconAttribute : Attribute { public readonly string IconPath; public TaskIconAttribute(string iconPath) => IconPath = iconPath; }

    [AttributeUsage(AttributeTargets.Class)]
    public class HelpURLAttribute : Attribute { public readonly string URL; public HelpURLAttribute(string url) => URL = url; }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public readonly string Tooltip; public TooltipAttribute(string tooltip) => Tooltip = tooltip; }

    [AttributeUsage(AttributeTargets.Field)]
    public class RequiredFieldAttribute : Attribute { }
}

// Namespaces of Behavior Designer's stock Unity tasks: the game names them in a using only.
namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityNavMeshAgent { internal static class NamespaceStandIn { } }
namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject { internal static class NamespaceStandIn { } }
namespace BehaviorDesigner.Runtime.Tasks.Unity.Component { internal static class NamespaceStandIn { } }
