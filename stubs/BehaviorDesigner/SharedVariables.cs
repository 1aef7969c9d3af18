// Stand-in for Behavior Designer's shared variables: named values that a tree and its tasks share.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        public string Name { get; set; }
    }

    public abstract class SharedVariable<T> : SharedVariable
    {
        public T Value { get; set; }
    }

    [Serializable]
    public class SharedFloat : SharedVariable<float>
    {
        public static implicit operator SharedFloat(float value) => new SharedFloat { Value = value };
    }

    /// <summary>
    /// Unlike Behavior Designer's SharedBool, this stub has no implicit conversion from bool.
    /// </summary>
    [Serializable]
    public class SharedBool : SharedVariable<bool> { }

    [Serializable]
    public class SharedTransform : SharedVariable<Transform> { }

    [Serializable]
    public class SharedVector3 : SharedVariable<Vector3>
    {
        public static implicit operator SharedVector3(Vector3 value) => new SharedVector3 { Value = value };
    }
}
