/*
 * Pairs a string with a float in a serializable form.
 */
using System;
using UnityEngine;


[Serializable]
public class String_Float
{
    public string String;
    public float Float;

    public String_Float(string String1, float flot)
    {
        String = String1;
        Float = flot;

    }

    
}
