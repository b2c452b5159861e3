using UnityEngine;

//Script auf dem Schreib-Panel

public class Schreiber : MonoBehaviour
{

    public GameObject dragSchreiber;
   

    /// <summary>
    /// Does nothing; UI events bound here have no effect.
    /// </summary>
    public void EndEdit()
    {

    }
}
