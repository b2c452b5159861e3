/*
 * Fills the name and description from Item on enable and sets the player's keySperre while shown.
 * Escape deactivates the object, and OnDisable clears the lock again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIshowRoom : MonoBehaviour {


    public InventarItem Item;
    public Text Name;
    public Text Beschreibung;

    void OnEnable()
    {
        
        Name.text = Item.Name;
        Beschreibung.text = Item.Beschreibung;

        GameController.Instance.playerScript.keySperre = true;
    }

    void OnDisable()
    {
        GameController.Instance.playerScript.keySperre = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            gameObject.SetActive(false);
        }
    }
}
