/*
 * An inspector attribute naming a source field and a hide flag, allowed on fields, properties,
 * classes and structs.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct, Inherited = true)]
public class ConditionalHideAttribute : PropertyAttribute
{
	public string ConditionalSourceField = "";
	public bool HideInInspector = false;
}
