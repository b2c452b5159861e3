/*
 * A serializable InventarItem that also stores Health and PoisenPoints, and passes text and
 * mp3option to the base constructor.
 */
using UnityEngine;

using System;

#pragma warning disable 1591

[Serializable]
public class Food : InventarItem
{
    public int Health = 0;
    public int PoisenPoints = 0;


    public Food(string text, int mp3option, int health, int poisen) : base(text, mp3option)
    {
        Health = health;
        PoisenPoints = poisen;
    }
}
