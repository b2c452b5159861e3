/*
 * Lists saved hotkey shortcuts. For each key number 0 to 10 found in PlayerPrefs, it adds an entry
 * with the number, the item name before the first '|', and that item's sprite from
 * Resources/Inventar. Entries are stacked 40 pixels apart.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowShortcuts : MonoBehaviour
{
    public GameObject shortcut;
    int y;
    // Start is called before the first frame update
    void Start()
    {
        showShortcuts();
    }

    void showShortcuts()
    {
        for(int i = 0; i < 11; i++)
        {
            if (PlayerPrefs.HasKey(i.ToString()))
            {
                GameObject eintrag = Instantiate(shortcut, gameObject.transform);
                eintrag.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y * -40);
                eintrag.transform.GetChild(0).GetComponent<Text>().text = i.ToString();
                string[] teile = PlayerPrefs.GetString(i.ToString()).Split(new char[] { '|' });
                eintrag.transform.GetChild(1).GetComponent<Text>().text = teile[0];
                eintrag.transform.GetChild(2).GetComponent<Image>().sprite = Resources.Load("Inventar/"+ teile[0],typeof(Sprite)) as Sprite;

                eintrag.SetActive(true);


                // y counts only the entries created, so missing numbers leave no gaps.
                y++;

            }
        }
    }
}
