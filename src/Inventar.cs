/*
 * Keeps the player's items and carries out picking them up, dropping, using and throwing them.
 * Start reconciles the inspector list with items returned by the GameController. Add and Remove
 * change counts by name and report each change through gc.hinweis1. Use branches on the item's
 * Kategorie to equip weapons, mark a useable item, eat food, toggle the map, open a note or put on
 * glasses. Coins live in Taler instead of the list, and the field i is the scan index that Add and
 * Remove keep in step with their foreach.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class Inventar : MonoBehaviour {
    /// <summary>
    /// Raised with this Inventar when the item named Brille of Kategorie Cloth is used.
    /// </summary>
    public static event Action<Inventar> Brilleauf;
    GameController gc;
    /// <summary>
    /// throwAwayInventarItems is the queue that tia spawns into the world and then empties.
    /// </summary>
    public List<InventarItem> InventarItems,throwAwayInventarItems;
    /// <summary>
    /// Filled by Add for every item of Kategorie Notiz; Use finds a note here by its Beschreibung
    /// text.
    /// </summary>
    public List<StringSprite> Notizen = new List<StringSprite>();
    public TextEntry[] adminInventar;
    /// <summary>
    /// Add and Remove send the name Taler to this counter, so InvExists and howMany, which scan
    /// only InventarItems, do not see coins.
    /// </summary>
    public InventarItem Taler;
    [HideInInspector]
    public Player playerScript;
    /// <summary>
    /// i is the running index that Add and Remove share, and each scan resets it to -1 first.
    /// pistolenSchuesse carries the pistol's loaded shots from one equip to the next, starting at 18.
    /// </summary>
    int i = -1, pistolenSchuesse = 18;

    [Header("Sounds")]
    public AudioClip[] trinken;
    public AudioClip[] Snacks;
    public AudioClip karteAusruesten;
    public AudioClip [] essen;
    public AudioClip [] InventarAdd;
    public AudioClip [] ausruesten;
    public AudioClip [] InventarWegschmeissen;

    PlayerFPSController fps;
    void Start()
    {
        gc = GameController.Instance;
        fps = gc.fps;
        // Each entry keeps its inspector count but is swapped for the item returned by
        // returnInvItem when that is not null; an inspector entry with anzahl 3 ends as the
        // returned item with anzahl 3. This loop's own i hides the field i.
        for (int i = 0; i < InventarItems.Count; i++) {
            var gespeicherteAnzahl = InventarItems[i].anzahl;
            var geladen = gc.returnInvItem (InventarItems [i].Name);
            if (geladen != null) {
                InventarItems [i] = geladen;
            }
            InventarItems [i].anzahl = gespeicherteAnzahl;

        }
        // Admin entries name an item in Text and its count in nextEntry; they go straight into the
        // list, so they get neither Add's merging by name nor a hint.
        if (gc.CheckAdmin ()) {
            foreach (TextEntry eintrag in adminInventar) {
                InventarItem item = gc.returnInvItem (eintrag.Text);
                item.anzahl = eintrag.nextEntry;
                InventarItems.Add (item);
            }
        }
    }

    /// <summary>
    /// Add merges by name: coins go to Taler, a name already listed raises that entry's count and
    /// returns, and anything else is appended. Example: picking up 5 of 9 mm while 10 are held
    /// makes the entry 15, shows the hint 9 mm [15] and writes 15 into the reserve ammo text.
    /// </summary>
    public void Add(InventarItem Item)
    {
        if (Item.Kategorie == "Notiz")
        {
            // A note is recorded here and also goes through the normal list handling below.
            Notizen.Add(new StringSprite(Item.Beschreibung, Item.Notizbild));
        }

        bool found = false;
        i = -1;
        if (Item.Name == "Taler")
        {
            Taler.anzahl += Item.anzahl;
            gc.hinweis1.Add(Item.Name + " [" + Taler.anzahl.ToString() + "]", Item.Name, 2);
            gc.playSound(InventarAdd[1]); // für Taler spezieller Sound
        }
        else
        {
            gc.playSound(InventarAdd[0]); // wenn Item aufgesammelt wird

            if (InventarItems.Count > 0)
                foreach (InventarItem Inv in InventarItems)
                {
                    // i starts at -1 and rises once per pass, so InventarItems[i] is the same
                    // entry as Inv.
                    i++;
                    if (Item.Name == Inv.Name)                        {
                        InventarItems[i].anzahl += Item.anzahl;
                        gc.hinweis1.Add(Item.Name + " [" + InventarItems[i].anzahl.ToString() + "]", Item.Name, 2);

                        if (Item.Name == "9 mm")
                        {

                          // Child 1 of the weapon UI shows the reserve 9 mm count.
                          gc.canvas1.weaponUI.transform.GetChild(1).GetComponent<Text>().text = InventarItems[i].anzahl.ToString();
                        }

                        found = true;
                        // Returning here skips the Karte check and the reset of i at the end.
                        return;
                    }
                }

            if (!found)
            {
                InventarItems.Add(Item);
                if (Item.anzahl > 1)
                {
                    // The count appears in brackets only when more than one is picked up at once.
                    gc.hinweis1.Add(Item.Name + " [" + Item.anzahl.ToString() + "]", Item.Name, 2);
                }
                else
                {
                    gc.hinweis1.Add(Item.Name, Item.Name, 2);
                }
            }

            if (Item.Name == "9 mm")
            {
                gc.canvas1.weaponUI.transform.GetChild(1).GetComponent<Text>().text = Item.anzahl.ToString();
            }

        }
        // Reached for coins and for items new to the list; a Karte merged into an existing entry
        // returned earlier and does not call SetmapDrawer.
        if (Item.Name == "Karte")
        {
            gc.load.SetmapDrawer();
        }
        i = -1;
    }
    /// <summary>
    /// Remove returns true only when an entry with this name holds at least anzahl; if every such
    /// entry is too small it returns false and changes nothing. Example: Remove("Apfel", 3) on 5
    /// leaves 2 and shows 3 Apfel entfernt, while removing a single unit omits the number.
    /// </summary>
    public bool Remove(string Name, int anzahl = 1, ShowInventarItems showInventarItems = null)
    {
        i = -1;

        string v = anzahl.ToString() + " ";
        if (anzahl == 1)
            v = "";

        if (Name == "Taler")
        {
            // Coins never go below zero; a shortfall returns false with no hint.
            if (Taler.anzahl >= anzahl)
            {
                Taler.anzahl -= anzahl;
                gc.hinweis1.Add(v + Name + " entfernt" + " [" + Taler.anzahl.ToString() + "]", Name, 2);
                return true;
            }
            else
                return false;
        }
        else
        {
            foreach (InventarItem Inv in InventarItems)
            {
                i++;
                if (Name == Inv.Name && Inv.anzahl >= anzahl)
                {
                    Inv.anzahl -= anzahl;
                    if(Inv.anzahl<=0)
                    {
                        // An entry reaching zero is dropped and the given inventory view is
                        // redrawn. RemoveAt changes the list inside the foreach, and the return
                        // below comes before the enumerator moves on, which a List would otherwise
                        // reject with an exception.
                        InventarItems.RemoveAt(i);
                        if(showInventarItems!=null)
                        {
                            showInventarItems.showInventar();
                        }
                    }
                    // Ammo changes show no hint; the reserve text is rewritten from howMany, which
                    // gives 0 once the entry is gone.
                    if(Name=="9 mm")
                    {
                        gc.canvas1.weaponUI.transform.GetChild(1).GetComponent<Text>().text = howMany(Name).ToString();
                    }
                    else { 
                        gc.hinweis1.Add(v + Name + " entfernt", Inv.Name, 2, 0, false, false);
                    }
                    return true;
                }
            }
           
            // A failed 9 mm removal still rewrites the reserve text.
            if (Name == "9 mm")
            {
                gc.canvas1.weaponUI.transform.GetChild(1).GetComponent<Text>().text = howMany(Name).ToString();

            }
            
        }
        i = -1;        
        return false;
    }
    /// <summary>
    /// Use first requires the item to be listed, then runs the block whose Kategorie literal
    /// matches; each block tests a different value, so one item triggers at most one of them.
    /// </summary>
    public void Use(InventarItem inventarItem, ShowInventarItems showInventarItems = null)
    {
        print("Inventar.Use(" + inventarItem.Name + ")");
        if (!InvExists(inventarItem.Name))
        {
            gc.hinweis1.Add(inventarItem.Name + " nicht vorhanden", "", 2);
            return;
        }

        if (inventarItem.Kategorie == "Weapon")
        {
            // The pistol's loaded shots are saved into pistolenSchuesse before the held weapon is
            // destroyed, so a later pistol starts with them.
            GameObject waffe = playerScript.waffe;
            if (waffe)
            {
                if (waffe.name == "Pistole")
                {
                    pistolenSchuesse = waffe.GetComponent<Schusswaffe>().schüsse;
                }
            }
            Image waeffUI = gc.canvas1.weaponUI;
            // Whatever is held is destroyed first; Unity destroys it at the end of the frame, so
            // waffe.name can still be read below.
            Destroy(playerScript.waffe);
            gc.playSound(ausruesten[UnityEngine.Random.Range(0, ausruesten.Length)]);
            if (waffe)
            {
                // Choosing the weapon already in hand only puts it away and hides the weapon UI.
                if (inventarItem.Name == waffe.name) // wenn gleich aus der Hand nehmen
                {
                    gc.canvas1.weaponUI.gameObject.SetActive(false);
                    return;
                }
            }
            // The prefab is loaded from Resources/Inventar by item name and parented to the first
            // grandchild of this object.
            waffe = Instantiate(Resources.Load("Inventar/" + inventarItem.Name, typeof(GameObject)), transform.GetChild(0).GetChild(0)) as GameObject;
            playerScript.waffe = waffe;
            Destroy(waffe.GetComponent<AddItem>());
            // Instantiate names the copy with a (Clone) suffix, so the name is reset to the item
            // name that the checks above and below compare against.
            waffe.name = inventarItem.Name;
            if (waffe.name == "Pistole")
            {
                playerScript.schusswaffe = waffe.GetComponent<Schusswaffe>();
                playerScript.schusswaffe.enabled = true;
                waffe.transform.GetChild(4).gameObject.SetActive(true);
                waffe.GetComponent<Animator>().enabled = true;
                // Shots kept from the previous pistol are restored; the UI shows loaded shots in
                // child 0 and reserve 9 mm rounds in child 1.
                playerScript.schusswaffe.schüsse = pistolenSchuesse;
                waeffUI.sprite = gc.canvas1.weaponUI.GetComponent<Weapons>().weapons[0];
                waeffUI.gameObject.SetActive(true);
                waeffUI.transform.GetChild(0).GetComponent<Text>().text = pistolenSchuesse.ToString();
                waeffUI.transform.GetChild(1).GetComponent<Text>().text = howMany("9 mm").ToString();
            }
            // Melee weapons hide the weapon UI.
            if (waffe.name == "Knüppel" || waffe.name == "Rohr")
            {
                playerScript.hiebwaffe = waffe.GetComponent<Hiebwaffe>();
                waeffUI.gameObject.SetActive(false);
            }
            playerScript.EndMenue();

        }
        if (inventarItem.Kategorie == "Useable")
        {
            // The item name waits in playerScript.useItem until it is applied to a target.
            playerScript.useItem = inventarItem.Name;
            playerScript.canvas1.hinweisUse.Add(inventarItem.Name + " anwenden auf ..", inventarItem.Name, 10);
            // useItem is cleared after 10 seconds, the same time the hint stays up; an earlier
            // item's pending clear is dropped.
            CancelInvoke("clearUseItem");
            Invoke("clearUseItem", 10);
            playerScript.EndMenue();
        }

        if (inventarItem.Kategorie == "Food")
        {
            // HP is negated before it goes to AddDamage together with Poisen; one unit is then
            // removed, refreshing the view if it was the last.
            gc.health.AddDamage(-inventarItem.HP, inventarItem.Poisen);
            gc.playSound(inventarItem.useSound[UnityEngine.Random.Range(0, inventarItem.useSound.Length)]);
            Remove(inventarItem.Name,1, showInventarItems);

        }
        if (inventarItem.Kategorie == "Karte")
        {
            GameObject karteUI = gc.canvas1.karte.gameObject;
            // Each use flips the map panel, the key lock and the movement and camera locks
            // together, and frees the cursor while the map is shown.
            karteUI.SetActive(!karteUI.activeSelf);
            playerScript.keySperre = !playerScript.keySperre;
            fps.lockMovement = !fps.lockMovement;
            fps.lockCamera = !fps.lockCamera;
            Cursor.visible = karteUI.activeSelf;
            if (karteUI.activeSelf)
            {
                Cursor.lockState = CursorLockMode.None;
            }
            else
            {
                Cursor.lockState = CursorLockMode.Locked;                
            }
            gc.playSound(karteAusruesten,0.5f);
        }
        if (inventarItem.Kategorie == "Notiz")
        {
            GameObject notiz = gc.canvas1.Notiz;
            notiz.SetActive(true);
            // This opens the entry holding the chosen note's text, else the last entry of Notizen.
            int n = Notizen.FindIndex(x => x.Text == inventarItem.Beschreibung);
            notiz.GetComponent<Notiz>().setNotiz(n < 0 ? Notizen.Count - 1 : n);
            // The inventory panel, two levels above showInventarItems, is closed while the note is
            // read.
            gc.canvas1.showInventarItems.gameObject.transform.parent.parent.gameObject.SetActive(false);
            playerScript.keySperre = !playerScript.keySperre;
            // The note panel was just activated, so the cursor becomes visible and unlocked.
            Cursor.visible = notiz.activeSelf;
            if (notiz.activeSelf)
            {
                Cursor.lockState = CursorLockMode.None;
            }
            else
            {
                Cursor.lockState = CursorLockMode.Locked;
            }
            gc.playSound(inventarItem.useSound[UnityEngine.Random.Range(0, inventarItem.useSound.Length)],0.3f);

        }
        if (inventarItem.Kategorie == "Cloth")
        {
            if (inventarItem.Name == "Brille")
            {
                Brilleauf.Invoke(this);
                gc.playSound(ausruesten[UnityEngine.Random.Range(0, ausruesten.Length)]);
                 playerScript.EndMenue();
            }
        }
    }
    /// <summary>
    /// Runs from the Invoke in the Useable branch.
    /// </summary>
    void clearUseItem()
    {
        playerScript.useItem = "";
    }
    /// <summary>
    /// Starts the throwing coroutine only when items are queued.
    /// </summary>
    public void tia() // ThrowInventarItemsAway
    {
        if (throwAwayInventarItems.Count > 0)
            StartCoroutine(ThrowInventarItemsAway());
    }
    IEnumerator ThrowInventarItemsAway()
    {
        foreach (InventarItem item in throwAwayInventarItems)
        {
            // Each queued item is spawned from its Resources/Inventar prefab in front of the main
            // camera, up to 0.8 units to either side, with a random rotation.
            GameObject prefab = (GameObject)Resources.Load("Inventar/" + item.Name, typeof(GameObject));
            if (prefab)
            {
                GameObject objekt = Instantiate(prefab);
                objekt.name = item.Name;
                objekt.transform.rotation = UnityEngine.Random.rotation;
                Transform cam = Camera.main.transform;
                objekt.transform.position = cam.position + cam.transform.forward + cam.transform.right * UnityEngine.Random.Range(-0.8f, 0.8f);
                objekt.isStatic = false;
                Rigidbody rb = objekt.AddComponent<Rigidbody>();
                // Mass comes from the item's Gewicht through its AddItem component, with a floor
                // of 0.6.
                rb.mass = objekt.GetComponent<AddItem>().thisItem.Gewicht;

                if (rb.mass < 0.6f)
                    rb.mass = 0.6f;
                objekt.AddComponent<checkAusMapGefallen>();
                // The integer overload of Random.Range excludes its upper bound, so the push along
                // this object's forward is 100 to 199 and the torque -300 to 299.
                rb.AddForce(transform.forward * UnityEngine.Random.Range(100, 200));
                rb.AddTorque(Vector3.forward * UnityEngine.Random.Range(-300, 300));
                rb.collisionDetectionMode = CollisionDetectionMode.Continuous;
                gc.playSound(InventarWegschmeissen[UnityEngine.Random.Range(0, InventarWegschmeissen.Length)]);
                // Throwing the Karte deactivates the player's fourth child.
                if (objekt.name == "Karte")
                    gc.player.transform.GetChild(3).gameObject.SetActive(false);

                // Throws are 0.3 seconds apart; a missing prefab gives a hint and no wait.
                yield return new WaitForSeconds(0.3f);
            }
            else
            {
                gc.hinweis1.Add("Prefab nicht gefunden: " + item.Name, "Erschrocken", 6, 1);
            }
        }
        // The queue is emptied only after every item has been handled.
        throwAwayInventarItems.Clear();
    }

    /// <summary>
    /// Both lookups use the first entry with the name; howMany gives 0 when none is listed.
    /// </summary>
    public bool InvExists(string name)
    {
        foreach (InventarItem intem in InventarItems)
        {
            if (intem.Name == name)
                return true;
        }
        return false;
    }
    public int howMany(string name)
    {
        foreach (InventarItem intem in InventarItems)
        {
            if (intem.Name == name)
                return intem.anzahl;
        }
        return 0;
    }

}
