using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only holds sprites assigned in the inspector.
/// </summary>
public class Weapons : MonoBehaviour {
    //Schusswaffen in der UI

    public Sprite[] weapons; //Sprite-Array der zu instanziierendenden Objekte

   }
