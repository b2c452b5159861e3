/*
 * Runs the new-game screen: picking a skin, enabling the create button, and applying the chosen
 * name and skin. setSkin highlights the chosen skin button, starts a swing on it and winds down
 * the previous one. enableErstellen turns the button on once a name and a skin exist. Set reads
 * the name, handles the admin suffix, falls back to a random name, writes the name and skin into
 * the game controller and player settings, and posts the name to a server.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class setNewGame : MonoBehaviour
{
    GameController gc;

    public Text SpielerName;
    public CanvasOpener CanvasOpener;
    public Sprite choosenSkin;
    string name1;
    string[] randomNamen = new string[] { "Jon Doe", "Dietwald", "Jane", "Esmeralda", "Albrecht" };
    int lastChoosenSkin = -1;

    public GameObject[] skins;
    ColorBlock initialColor;
    ColorBlock HighlightedColor;

    void Start()
    {
        gc = GameController.Instance;

        // ColorBlock is a struct, so each field holds its own copy, and only the highlighted copy
        // gets a white normal colour.
        initialColor = HighlightedColor = skins[0].GetComponent<Button>().colors;
        HighlightedColor.normalColor = new Color(1, 1, 1);
        
    }



    public void Set ()
    {

        if (SpielerName) {
            name1 = SpielerName.text;
            // A name ending in a fixed nine-character suffix grants admin status, which is stored
            // in PlayerPrefs. The suffix is then stripped from the name.
            if (PlayerPrefs.GetString("Admin") != "ADMIN_KEY" && name1.Length >= 9 && name1.Substring(name1.Length - 9, 9) == "ADMIN_KEY")
            {
                PlayerPrefs.SetString("Admin", "ADMIN_KEY");
                gc.playerScript.Admin = true;
                
                gc.canvasOpener.hinweis1.Add("Du bist jetzt Admin", "Froschrelief",2,0.1f, true);
                name1 = name1.Substring(0, name1.Length - 9);
            }
            
        }
        
        if (name1 == "")
        {
            // An empty name is replaced by one of five preset names.
            name1 = randomNamen[Random.Range(0, randomNamen.Length)];
        }

        
        gc.playerScript.Spielername = name1;

        gc.Playername = name1;
        gc.canvas1.playerSkin.sprite = choosenSkin;
        
        string playerskin = choosenSkin.name;
        print(choosenSkin.name);
        // These three skin names set weiblich to false; any other skin leaves the flag as it was.
        if (playerskin == "Grabsch" || playerskin == "Alabaster" || playerskin == "Reichsapfel")
        {
            gc.weiblich = false;
        }
        gc.playerScript.Spielerskin = choosenSkin.name;
        CanvasOpener.setPlayer.setFPSsettings(choosenSkin.name, name1);

        StartCoroutine(set());
    }

    IEnumerator set()
    {
        WWWForm form = new WWWForm();
        form.AddField("Spielername", name1);
        // Sends the name as a form field. The response is not read, and the request is disposed
        // once it completes.
        UnityWebRequest w = UnityWebRequest.Post("http://game-server.example/werspieltkrok/set.php", form);

        yield return w.SendWebRequest();
        w.Dispose();

    }

    public void enableErstellen()
    {
        if (SpielerName.text.Length > 1 && choosenSkin)
        {
            GetComponent<Button>().interactable = true;
        }
        else
        {
            GetComponent<Button>().interactable = false;
        }
    }

    public void setSkin(int skinIndex)
    {
        // Clicking the skin that is already selected does nothing, so its swing is not restarted.
        if (skinIndex == lastChoosenSkin) { return; }

        // An admin can create a player without typing a name, because Set then picks a random one.
        if (SpielerName.text.Length > 1 || gc.CheckAdmin()) {GetComponent<Button>().interactable = true;}

        for (int i = 0; i < skins.Length; i++)
        {
            skins[i].GetComponent<Button>().colors = initialColor;
        }
        skins[skinIndex].GetComponent<Button>().colors = HighlightedColor;

        // The chosen sprite comes from the Image on the button's first child.
        choosenSkin = skins[skinIndex].transform.GetChild(0).GetComponent<Image>().sprite;

        transform.root.GetComponent<CanvasOpener>().playSound(1);

        if (lastChoosenSkin != -1)
        {
            // The previous skin's swing gets a zero angle and a lerp time of 2, and its component
            // is removed one second later.
            Pendelrotation altePendel = skins[lastChoosenSkin].GetComponent<Pendelrotation>();
            altePendel.Rotationswinkel = Vector3.zero;
            altePendel.timeTakenDuringLerp = 2;
            altePendel.setParameter();
            Destroy(altePendel, 1);
        }

        Pendelrotation neuePendel = skins[skinIndex].AddComponent<Pendelrotation>();
        neuePendel.Rotationswinkel = new Vector3(0, 0, 5);  
        neuePendel.timeTakenDuringLerp = 15;
        neuePendel.setParameter();
        lastChoosenSkin = skinIndex;
    }
}
