/*
 * Raises OnenAble whenever the object becomes enabled and OndisAble whenever it is disabled, which
 * includes scene load and destruction.
 */
using UnityEngine.Events;
using UnityEngine;

public class onEnDisable : MonoBehaviour {

    public UnityEvent OnenAble;
    public UnityEvent OndisAble;

    public string[] namen;
    private void OnEnable()
    {
        OnenAble.Invoke();
    }

    private void OnDisable()
    {
        OndisAble.Invoke();      
    }
	
}
