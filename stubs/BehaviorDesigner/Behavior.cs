// Stand-in for Behavior Designer's tree components: they run the tasks the host gives them, frame by frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    /// <summary>
    /// Trees are editor assets, so the host fills <see cref="tasks"/> (run in order, as a sequence: a failure
    /// ends the run) and <see cref="variables"/>. EnableBehavior starts a run: OnAwake once per task, then each
    /// frame OnStart, OnUpdate until Success or Failure, OnEnd. A finished run starts again next frame if
    /// restartWhenComplete. DisableBehavior, or disabling the component, stops it.
    /// </summary>
    public abstract class Behavior : MonoBehaviour
    {
        public List<Task> tasks = new List<Task>();
        public List<SharedVariable> variables = new List<SharedVariable>();
        public bool restartWhenComplete;

        [NonSerialized] bool running, awoken, started;
        [NonSerialized] int current;

        public SharedVariable GetVariable(string name) => variables.Find(v => v.Name == name);

        public void SetVariable(string name, SharedVariable item)
        {
            item.Name = name;
            variables.RemoveAll(v => v.Name == name);
            variables.Add(item);
        }

        public void EnableBehavior()
        {
            if (running || tasks.Count == 0) return;
            running = true;
            started = false;
            current = 0;
            foreach (Task task in tasks) task.Bind(this);
            if (awoken) return;
            awoken = true;
            foreach (Task task in tasks)
            {
                BindVariables(task);
                task.OnAwake();
            }
        }

        public void DisableBehavior()
        {
            if (!running) return;
            running = false;
            if (started)
            {
                started = false;
                tasks[current].OnEnd();
            }
        }

        // As when the tree is loaded: a shared field left empty gets its own variable, a named one is the tree's.
        void BindVariables(Task task)
        {
            foreach (FieldInfo field in task.GetType().GetFields())
            {
                if (!typeof(SharedVariable).IsAssignableFrom(field.FieldType)) continue;
                var value = (SharedVariable)field.GetValue(task);
                SharedVariable named = string.IsNullOrEmpty(value?.Name) ? null : GetVariable(value.Name);
                if (value == null) field.SetValue(task, Activator.CreateInstance(field.FieldType));
                else if (field.FieldType.IsInstanceOfType(named)) field.SetValue(task, named);
            }
        }

        void Update()
        {
            while (running)
            {
                Task task = tasks[current];
                if (!started)
                {
                    started = true;
                    task.OnStart();
                }
                TaskStatus status = task.OnUpdate();
                if (status == TaskStatus.Running || !running) return;
                started = false;
                task.OnEnd();
                if (status == TaskStatus.Success && ++current < tasks.Count) continue;
                current = 0;
                running = restartWhenComplete;
                return;
            }
        }

        void OnDisable() => DisableBehavior();
    }

    public class BehaviorTree : Behavior { }
}
