/*
 * Ten seconds in and then every fifty, destroys the object if it is below y -50, showing a hint
 * for admins. Static or Rigidbody-less objects drop the check. Without durchgehend the check runs
 * once, because the component is removed at twelve seconds.
 */
using UnityEngine;

public class checkAusMapGefallen : MonoBehaviour {

    GameController gc;
    bool admin;
    public bool durchgehend = true;
    void Start () {
        gc = GameController.Instance;


        InvokeRepeating("checkY", 10, 50);


        admin = gc.playerScript.Admin;

        if (!durchgehend)
            Destroy(this, 12);
    }

    void checkY () {

        if (transform.position.y < -50)
        {
            print("RAUSGEFALLEN: "+ this.name);
            if(admin)gc.hinweis1.Add("Rausgefallen: " + this.name, "", 2, 0, false, true);
            Destroy(gameObject);
        }

        if(gameObject.isStatic || !gameObject.GetComponent<Rigidbody>())
        {
            Destroy(this);
        }
	}
}
