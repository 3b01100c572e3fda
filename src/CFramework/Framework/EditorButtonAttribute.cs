/*
 * Marker attribute that may be placed only on methods and carries no data.
 */
using System;

[AttributeUsage(AttributeTargets.Method)]
public class EditorButtonAttribute : Attribute
{
}
