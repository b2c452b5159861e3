/*
 * Appends 1, 2, 3 and 4 to listA at Start, after any values already set in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class SphinxA : MonoBehaviour
{

    public List<int> listA = new List<int>();
    public bool getIt;


    // Use this for initialization
    void Start()
    {
        listA.Add(1);
        listA.Add(2);
        listA.Add(3);
        listA.Add(4);
    }


}
