/*
 * Opens a door with one key item. checkToOpen looks for passenderSchlüssel in the inventory. If it
 * is there, the door is untagged, the key model is shown and moved, the item is removed, the use
 * state is cleared and OeffneTuer runs after ObjektVerschiebenNachSek seconds. aktivate does the
 * same without the inventory check. OeffneTuer fires gelößt, gives EP 2 s later and removes this
 * component after 3 s. When enabled, a key model still active one second later fires gelößtLoad.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Ruesseltor : MonoBehaviour
{
    GameController gc;
    public string passenderSchlüssel;
    public GameObject schluessel;
    public float ObjektVerschiebenNachSek = 3;
    public int EP = 40;
    public GameObject zuBewegendesObjekt;
    Player playerScript;
    Inventar inventar;
    public UnityEvent gelößt;
    public UnityEvent gelößtLoad;



    // Use this for initialization
    void Start()
    {
        gc = GameController.Instance;
        playerScript = gc.playerScript;
        inventar = gc.inventar;
        

        if (!zuBewegendesObjekt) { zuBewegendesObjekt = gameObject; }
        // An empty key name falls back to the key object's name.
        if (passenderSchlüssel == "") { passenderSchlüssel = schluessel.name; }


    }
    void OnEnable()
    {
        Invoke("checkIfgelößt",1);
    }

    public void checkToOpen()
    {




        if (gc.inventar.InvExists(passenderSchlüssel))
        {
            tag = "Untagged";
            schluessel.SetActive(true);
            schluessel.GetComponent<MoveItemToDestination>().Move();
            inventar.Remove(passenderSchlüssel, 1, null);
            playerScript.useItem = "";
            gc.canvas1.hinweisUse.Add("", "", 2, 0, false, true);
            Invoke("OeffneTuer", ObjektVerschiebenNachSek);
            
        }
        else
        {
            gc.hinweis1.Add("Hier ist ein spezieller Schlüssel nötig", "", 2, 0, false, true);
        }

    }

    void OeffneTuer()
    {
        Invoke("GiveEP", 2);
        gelößt.Invoke();
        // GiveEP at 2 s runs before the component is removed at 3 s.
        Destroy(this,3);
    }

    void GiveEP()
    {
        gc.GiveEP(EP);

    }

    public void aktivate()
    {
        tag = "Untagged";
        schluessel.SetActive(true);
        schluessel.GetComponent<MoveItemToDestination>().Move();
        inventar.Remove(schluessel.name, 1, null);
        playerScript.useItem = "";
        gc.hinweis.Add("", "", 2, 0, false, true);
        gc.hinweisUse.Add("", "", 2, 0, false, true);
        Invoke("OeffneTuer", ObjektVerschiebenNachSek);
    }

    void checkIfgelößt()
    {
        if (schluessel.activeSelf)
        {
            gelößtLoad.Invoke();
        }
    }
}
