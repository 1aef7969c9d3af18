/*
 * Marker attribute whose constructor accepts a Type and keeps nothing.
 */
using System;
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}
