/*
 * Appends the difficulty name for the controller's gameLevel index, 0 to 2, to a label at start.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShowSchwierigkeit : MonoBehaviour
{
    GameController gc;
    string[] gamelevel = { "Leicht", "Normal", "Schwer"};

    public Text text;

    void Start()
    {
        gc=GameController.Instance ;
        text.text += gamelevel[gc.gameLevel];
    }


}
