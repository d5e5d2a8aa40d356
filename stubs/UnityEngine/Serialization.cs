// Stand-in for UnityEngine.Serialization.
using System;

namespace UnityEngine.Serialization;

/// <summary>
/// Discards oldName, unlike Unity.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
