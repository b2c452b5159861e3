/*
 * Each frame casts a ray forward and drives interaction hints, outlines and weapon readiness from
 * the hit. Within 2.7 units, an actionable or NPC object with an Aktion, on itself or on its root,
 * gets a hint, runs its Action on actionKey and triggers any Effekte. Its Outline replaces the
 * previous one. hinweisGesetzt records that a hint is showing, so it is cleared once when the
 * target is lost.
 */
using UnityEngine.UI;
using UnityEngine;

public class raycast : MonoBehaviour {

    GameController gc;

    public Canvas1 canvas;
    public Player playerScript;
    public hinweis1 hinweis;
   
    public bool action;

    public GameObject other;

    bool hinweisGesetzt;

    public Outline outline;
    public Outline outline_old;

    public KeyCode actionKey;

    public Vector3 hitPoint;
    RaycastHit hit;
    // Use this for initialization
    void Start () {
        gc = GameController.Instance;
        canvas = gc.canvas1;
        hinweis = gc.hinweis; 

       // A saved key name overrides the inspector value. Enum.Parse throws if the stored string is
       // not a KeyCode name.
       if(PlayerPrefs.HasKey("actionKey"))
        actionKey = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("actionKey"));
    }
	
	// Update is called once per frame
	void Update () {

        Vector3 richtung = transform.forward;
        // The ray starts 0.2 units forward, so anything closer than that is never hit.
        Vector3 rayStart = transform.position + (transform.forward * 0.2f);

        // Visible only in the Scene view, with a length of one unit.
        Debug.DrawRay(rayStart, richtung, Color.green);

        if (Physics.Raycast(rayStart, richtung, out hit))   //out hit wird mitgegeben
        {
            hitPoint = hit.point;

                // Hits beyond 2.7 units go to the else branch, which only clears a showing hint.
                if (hit.distance < 2.7f)
                {
                    other = hit.collider.gameObject;

                    if (other.tag == "actionable" || other.tag == "NPC")
                    {
                       Aktion ak = other.GetComponent<Aktion>();

                    // Falls back to the root's Aktion, so child colliders of a composite object
                    // still count.
                    if (!ak)
                        ak = other.gameObject.transform.root.GetComponent<Aktion>();

                    if (ak)
                        {
                            hinweisGesetzt = true;

                    // With no persistent listeners the text is shown without the key prefix, since
                    // pressing the key would do nothing.
                    if (ak.Action.GetPersistentEventCount() == 0)
                        hinweis.Add(ak.hinweistext, "", 2, 0, false, true);
                    else
                        hinweis.Add(actionKey.ToString()+") " + ak.hinweistext, "", 2, 0, false, true);

                            if (Input.GetKeyDown(actionKey))
                            {   
                                ak.aktion = true;
                                ak.Action.Invoke();
                            }


                        // The effect line is refreshed every frame an Aktion target is seen. An
                        // empty string clears it when the object has no Effekte.
                        Effekte ef = other.GetComponent<Effekte>();
                        if (ef)
                        {   
                            ef.raycastCall.Invoke();
                            gc.hinweisEffekte.Add(ef.EffekteText);
                        }
                        else gc.hinweisEffekte.Add("");

                    }

                        


                    // Outlines are swapped only on the first frame on a new target, because an
                    // already enabled outline skips the block.
                    outline = other.GetComponent<Outline>();


                            if (outline && !outline.enabled)
                            {
                                if(outline_old)
                                    outline_old.enabled = false;

                                outline.enabled = true;
                                outline_old = outline;
                            }


                    }
                    else
                    {
                        // For an untagged target within range, drop the previous highlight and
                        // clear any showing hint once.
                        if(outline_old)
                        {
                            outline_old.enabled = false;
                            outline_old = null;
                        }

                    if (hinweisGesetzt)
                    {
                        hinweis.Add("", "", 2, 0, false, true);
                        gc.hinweisEffekte.Add("");
                        hinweisGesetzt = false;
                    }
                    }                   
                }

            else
                {
                if (hinweisGesetzt)
                {
                    hinweis.Add("", "", 2, 0, false, true);

                    gc.hinweisEffekte.Add("");

                    hinweisGesetzt = false;
                }

            }

            // The weapon check runs for any hit, whatever its distance. A surface closer than 0.5
            // units lowers the weapon unless it is tagged NPC.
            if (playerScript.waffe)
            {

                if (hit.distance < 0.5f && hit.collider.tag != "NPC")
                {

                    // Weapons are matched by object name; any other weapon name is left unchanged.
                    if (playerScript.waffe.name == "Pistole")
                    {
                        playerScript.schusswaffe.weaponInactive = true;
                        playerScript.schusswaffe.anim.SetBool("revolverInactive", true);
                    }

                    if (playerScript.waffe.name == "Knüppel")
                    {
                        playerScript.hiebwaffe.weaponInactive = true;
                    }

                }
                else
                {
                    if (playerScript.waffe.name == "Pistole")
                    {
                        playerScript.schusswaffe.weaponInactive = false;
                        playerScript.schusswaffe.anim.SetBool("revolverInactive", false);
                    }

                    if (playerScript.waffe.name == "Knüppel")
                    {
                        playerScript.hiebwaffe.weaponInactive = false;
                    }

                }

            }


        }

        else
        {
            
            // With no hit at all, the weapons become active again, hints are cleared and hitPoint
            // is reset to zero.
            if (playerScript.waffe)  
            {
                if (playerScript.waffe.name == "Pistole")
                {
                    playerScript.schusswaffe.weaponInactive = false;
                    playerScript.schusswaffe.anim.SetBool("revolverInactive", false);
                }

                if (playerScript.waffe.name == "Knüppel")
                {
                    playerScript.hiebwaffe.weaponInactive = false;
                }

            }


            if (hinweisGesetzt)
            {
                hinweis.Add("", "", 2, 0, false, true);
                gc.hinweisEffekte.Add("");
                hinweisGesetzt = false;
            }

            hitPoint = Vector3.zero;
        }
    }
}
