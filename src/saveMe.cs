/*
 * Holds three flags describing this object and, at Start, finds the SaveDataCollector on the
 * object tagged Player.
 */
using UnityEngine;

public class saveMe : MonoBehaviour
{
    public bool destroyAbleObject;
    public bool objectTransform;
    public bool killableNPC;

    public SaveDataCollector sC;

    void Start()
    {
        print("SAVEME.CS" + gameObject.name);
        sC = GameObject.FindGameObjectWithTag("Player").GetComponent<SaveDataCollector>();
    }
}
