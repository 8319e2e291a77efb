/*
 * Pairs a loaded Unity object with a byte tag for its resource kind, defaulting to TYPE_BOUNLD.
 */
using System;
using UnityEngine;

public class ResGameObject
{
    public const byte TYPE_TEXTURE = 1;
    public const byte TYPE_XML = 2;
    public const byte TYPE_BOUNLD = 3;
    public UnityEngine.Object obj;
    public byte resType = TYPE_BOUNLD;
    public ResGameObject() { }
}
