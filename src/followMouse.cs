/*
 * Places a note on a map. While enabled, the cursor is hidden and this object follows the mouse.
 * Fire1 freezes it and shows the child input field. Kartennotizsetzen then creates a copy of
 * Notizvorlage with the typed text near that spot. Escape or a finished note restores the start
 * position, shows the cursor, deactivates the object and raises cancelNote.
 */
using UnityEngine;
using UnityEngine.UI;

public class followMouse : MonoBehaviour
{
    private Vector3 startPos;
    private bool edit;

    public GameObject Notizvorlage;
    public Text InputfieldText;
    public UnityEngine.Events.UnityEvent cancelNote;

    // Start is called before the first frame update
    void Start()
    {
        startPos = transform.position;
    }

    private void OnEnable()
    {
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            cancel();
        }

        // While editing, the object stays where it was clicked so the input field does not move.
        if (edit)
        {
            return;
        }

        transform.position = Input.mousePosition;

        if (Input.GetButton("Fire1"))
        {
            GetComponent<Image>().enabled = false;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(0).gameObject.GetComponent<InputField>().Select();
            Cursor.visible = true;
            edit = true;
        }

        
    }

    private void cancel()
    {
        transform.position = startPos;
        edit = false;
        Cursor.visible = true;
        gameObject.SetActive(false);
        cancelNote.Invoke();
        
    }

    public void Kartennotizsetzen()
    {
        //Neue Notiz erstellen
        var inst = Instantiate(Notizvorlage);
        //als übergeordnetes Objekt setzen
        inst.transform.parent = transform.parent;
        //position auf den Cursor
        inst.transform.position = transform.position + new Vector3(-4, 3f, 0);
        //Notiz einblenden
        inst.SetActive(true);

        print("EndNotiz");
        //text setzen
        inst.GetComponent<Text>().text = InputfieldText.text;

        //aktiven Edit-Mode beenden
        edit = false;
        // The field is cleared so the next note starts empty.
        transform.GetChild(0).GetComponent<InputField>().text = "";

        cancel();
    }
}
