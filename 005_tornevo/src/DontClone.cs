/*
 * An empty attribute that can be placed on classes and structs and carries no data.
 */
using System;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
public class DontClone : Attribute
{

}
