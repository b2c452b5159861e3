/*
 * Pairs a scene GameObject with a flag in a serializable form.
 */
using System;
using UnityEngine;

[Serializable]
public class GO_Bool
{
    public GameObject gameobject;
    public bool Bool;

    public GO_Bool(GameObject gameObject, bool bo)
    {
        gameobject = gameObject;
        Bool = bo;

    }

}
