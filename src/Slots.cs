using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One inventory slot. It relies on child order: 0 is the icon, 2 the header (text at 0, hotkey
/// mark at 1), 4 the hidden context menu template.
/// </summary>
public class Slots : MonoBehaviour
{
    public Inventar inventar; //inventar script
    [HideInInspector] public Canvas1 canvas1; //Canvas1 script
    [HideInInspector] public ShowInventarItems showInventar; //ShowInventar script
    public int index; // des jeweiligen Items im Array
    public InventarItem Item; //jeweiliges Item
    public Text anzahl; // Anzahl (falls nicht 1), sonst = ""
    public Text Name; // Text
    public Text eigenschaften; //TextFeld für Detailinfos bei Hover

    private string Eigenschaften; //Detais

    //  Headerfarbe ändern je nach Typ
    public Color Weapon;
    public Color Food;
    public Color Useable;
    public GameObject hotKeyTaste;
    public Sprite notFoundSprite;

    private GameObject contextMenu; //Kontextmenü des Slots

    public void startDragging()
    {
        //Dragging tun, wenn mousedown
        if (Input.GetMouseButton(0))
        {
            // Only forwards while the left button is held, so calls in other mouse states do
            // nothing.
            showInventar.Dragging(index);
        }
    }

    public void endDragging()
    {
        //Dragging fertig machen, wenn mouseup
        if (Input.GetMouseButtonUp(0))
        {
            // The coroutine runs on this slot, so it stops if the slot is destroyed before it
            // finishes.
            StartCoroutine(showInventar.EndDragg(index));
        }
    }

    //Item auf den Inventar Slot legen
    public void setItem(InventarItem item1, ShowInventarItems showInventarItems)
    {

        Item = item1;

        //Bild zuweisen
        Sprite img = Resources.Load("Inventar/" + Item.Name, typeof(Sprite)) as Sprite;
        // The icon is looked up under Resources/Inventar by the item name. If nothing loads,
        // notFoundSprite is shown.
        if (!img)
        {
            img = notFoundSprite;
        }

        transform.GetChild(0).GetComponent<Image>().sprite = img;

        // Anzahl ein/ausblenden
        if (Item.anzahl > 1)
        {
            anzahl.transform.parent.GetComponent<Image>().enabled = true;
            anzahl.text = Item.anzahl.ToString();
        }
        else
        {
            anzahl.transform.parent.GetComponent<Image>().enabled = false;
        }

        //schriftgröße skalieren
        transform.GetChild(2).GetChild(0).GetComponent<Text>().fontSize = (int)GetComponent<RectTransform>().sizeDelta.x / 7;



        //Zeilenumbrüche bei zu großem text einfügen
        string[] woerter = Item.Name.Split(' ');

        string anzeigeName = "";
        int i = 0;
        foreach (string s in woerter)
        {
            anzeigeName = anzeigeName + s;
            i++;
            if (woerter.Length > i)
            {
                // Breaks when the current line plus the next word would pass 12 characters, not
                // counting the joining space. "Rusty Old Sword": 5+3=8 keeps a space, then 9+5=14
                // breaks.
                if (anzeigeName.Length - anzeigeName.LastIndexOf('\n') - 1 + woerter[i].Length > 12)
                {
                    anzeigeName = anzeigeName + "\n";
                    // Each break scales the header height again, so two breaks give 1.8*1.8 = 3.24
                    // times.
                    transform.GetChild(2).GetComponent<RectTransform>().sizeDelta *= new Vector2(1, 1.8f);
                }
                else
                {
                    anzeigeName = anzeigeName + " ";
                }
            }
        }

        //Kategorie mit farbiger Headerleiste anzeigen
        switch (Item.Kategorie)
        {
            // Other categories keep the header color from the prefab.
            case "Weapon":
                transform.GetChild(2).GetComponent<Image>().color = Weapon;
                break;

            case "Food":
                transform.GetChild(2).GetComponent<Image>().color = Food;
                break;

            case "Useable":
                transform.GetChild(2).GetComponent<Image>().color = Useable;
                break;
        }


        //Detailstring erstellen
        if (Item.HP != 0)
        {
            // Stats that are zero are left out of the hover text.
            Eigenschaften = Eigenschaften + "Health: " + Item.HP.ToString() + " | ";
        }

        if (Item.Poisen != 0)
        {
            Eigenschaften = Eigenschaften + "Poisen " + Item.Poisen.ToString();
        }

        if (Item.Schaden != 0)
        {
            Eigenschaften = Eigenschaften + "Damage " + Item.Schaden.ToString() + " | ";
        }

        if (Item.Reichweite != 0)
        {
            Eigenschaften = Eigenschaften + "Reichweite " + Item.Reichweite.ToString();
        }


        //Name am Slot anzeigen
        Name.text = anzeigeName;

        //showInventarScript referenzieren
        showInventar = showInventarItems;
    }

    /// <summary>
    /// For Food the count comes from the label, not from Item.anzahl. An empty label counts as one.
    /// </summary>
    public void Use()
    {
        //Anzahl aktualiseren falls food
        if (Item.Kategorie == "Food")
        {
            int i;
            //Anzahl holen
            if (anzahl.text == "")
            {
                i = 1;
            }
            else
            {
                i = int.Parse(anzahl.text);
            }

            //1 weniger da jetzt Use
            i--;

            //Anzahl setzen oder Anzahlobject entfernen
            if (i > 1)
            {
                anzahl.text = i.ToString();
            }
            else
            {
                // A count of one shows no number, as in setItem.
                anzahl.text = "";
            }

            //Slot entfernen wenn keine Anzahl mehr
            if (i == 0)
            {
                // Destroy takes effect at the end of the frame, so the rest of Use still runs,
                // including inventar.Use.
                Destroy(gameObject);
                showInventar.showInventar();
            }


        }

        //hotkeyTaste deaktivieren, falls nicht
        if (transform.GetChild(2).transform.GetChild(1).GetComponent<Image>().enabled)
        {
            transform.GetChild(2).transform.GetChild(1).GetComponent<Image>().enabled = false;
        }

        //Useaktion in inventarscript starten
        inventar.Use(Item, showInventar);
    }

    public void PointerEnter()
    { //hovern - Detailausschrift anzeigen und Sound abspielen

        //Sound
        canvas1.playSound(0);

        //Detials anzeigen
        eigenschaften.text = Eigenschaften;
    }

    public void RightClick()
    { //Detail/Wegwerfen
        // Reacts only on the frame the right button goes down, so one click makes one menu.
        if (Input.GetMouseButtonDown(1))
        {
            //Instanz/Prefab instanziieren
            contextMenu = Instantiate(transform.GetChild(4).gameObject, transform.parent, true);
            //position setzen ...
            contextMenu.transform.position = Input.mousePosition - new Vector3(10, -10);
            //... und vor alle anderen zeigen
            contextMenu.transform.SetSiblingIndex(1000);

            //items setzen an die jeweiligen Buttons
            //Schnellwahl
            contextMenu.transform.GetChild(1).GetComponent<Schnellwahltaste>().Item = Item;
            //Details
            contextMenu.transform.GetChild(2).GetComponent<InventarDetails>().Item = Item;

            //ContextMenu einblenden
            contextMenu.SetActive(true);
            print("ItemN: " + Item.Name);
        }
    }

    /// <summary>
    /// Removes one unit and queues the item in throwAwayInventarItems before the view is rebuilt.
    /// </summary>
    public void Wegwerfen()
    {
        //Aus Inventar entfernen ..
        inventar.Remove(Item.Name, 1);
        //einem WegzuwerfenArray hinzufügen
        inventar.throwAwayInventarItems.Add(Item);
        //Inventar aktualisieren
        showInventar.showInventar();
    }

}
