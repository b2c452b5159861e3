/*
 * On start, destroys the whole object unless the Admin player preference equals a fixed string. In
 * every case this component then removes itself.
 */
using UnityEngine;

public class checkAdmin : MonoBehaviour {

    

    // Use this for initialization
    void Start () {

        if(PlayerPrefs.GetString("Admin")!= "ADMIN_PASSWORD_PLACEHOLDER")
        {            
            Destroy(this.gameObject);
        }

        Destroy(this);
    }
}
