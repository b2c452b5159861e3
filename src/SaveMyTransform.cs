/*
 * Records an object's starting position, rotation and active state, then reports whether any of
 * them changed or a save already happened. When so, it rebuilds its TransformObjects record from
 * the current values.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveMyTransform : MonoBehaviour {
    private Vector3 InitialPos;
    private Quaternion InitialRotation;

    [Header("Disable if not active at start")]
    public bool initialEnabled = true; 


    public TransformObjects me;
    //false wenn noch nicht gespeichert wurde
    public bool previousSaved=false ;
    
    void Start() { 
        InitialPos = transform.position;
        InitialRotation = transform.rotation;

        if (this.gameObject.name == "Schlüssel1")
        {
            print("meX: " + me.RotX);
            print("meY: " + me.RotY);
            print("meZ: " + me.RotZ);


        }
    }
    public bool geaendert()
    {
       

        bool has_changed=false;
        // Once previousSaved is true, the record is rebuilt on every call even if nothing moved.
        if (previousSaved || InitialPos != transform.position ||InitialRotation!=transform.rotation
            || initialEnabled!=gameObject.activeSelf )
        {
            // The scene name is carried over from the previous record; everything else comes from
            // the live object.
            me = new TransformObjects(me.SzenenName, gameObject.name, gameObject.activeSelf, transform.position, transform.rotation);

            print("meX: " + me.RotX);
            print("meY: " + me.RotY);
            print("meZ: " + me.RotZ);
            has_changed= true;
        }
        return has_changed;
    }
}
