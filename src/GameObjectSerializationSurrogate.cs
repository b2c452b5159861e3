/*
 * Serialization surrogate for GameObject. GetObjectData writes nothing into info, and
 * SetObjectData returns the incoming object unchanged, so no GameObject state is carried through
 * the stream.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;


sealed class GameObjectSerializationSurrogate : ISerializationSurrogate
{
    public void GetObjectData(System.Object obj, SerializationInfo info, StreamingContext context)
    {
        GameObject go = (GameObject)obj;
    }
    //Method called to deserialize the gameObject
    public System.Object SetObjectData(System.Object obj, SerializationInfo info,
                                    StreamingContext context, ISurrogateSelector selector)
    {
        GameObject go = (GameObject)obj;
        return obj;
    }
}
