/*
 * Record of a reflected member: its MemberInfo, whether it is a field, and its Type.
 */
using System;
using System.Reflection;

internal struct PropertyMetadata
{
    public MemberInfo Info;
    public bool       IsField;
    public Type       Type;
}
