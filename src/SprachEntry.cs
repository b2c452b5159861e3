using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class SprachEntry
{
    public AudioClip Clip;
    public int NextEntry;
    public string NextKind;
    public string Notiz;
    public UnityEvent Event;
    //text, int/gibnix, i/b/t; i für insel nach conv ; b für bubble
    public List<String_Float> stringFloat;

    /// <summary>
    /// textOption is stored as NextEntry, and NextKind defaults to t.
    /// </summary>
    public SprachEntry(AudioClip clip, int textOption, string nextkind = "t")
    {
        Clip = clip;
        NextEntry = textOption;
        NextKind = nextkind;
    }
}
