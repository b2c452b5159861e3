using System.Collections.Generic;
using UnityEngine;

public class SaveDataCollector : MonoBehaviour
{
    public List<TransformObjects> trObjects = new List<TransformObjects>();
    public List<string> toDelete;

    // Start is called before the first frame update
    void Start()
    {
        // Both lists are emptied on each Start, whatever the Inspector held.
        trObjects.Clear();
        toDelete.Clear();
        print("SAVEDATACOLLECTOR " + gameObject.name);
    }
}
