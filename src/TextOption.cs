/*
 * Applies a chosen dialog option: it stores next in the dialog, then continues according to
 * nextKind.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextOption : MonoBehaviour {
    public int next;
    public string nextKind;
    public Dialog dialog;

    public void choosen()
    {
        print("Nextkind: " + nextKind + " | Next: " + next);
        dialog.next = next;
        

        // "a" or empty continues speech at next, "t" opens a text choice, and "e" ends the dialog;
        // any other kind only sets dialog.next.
        if (nextKind == "a" || nextKind == "")
        {
            StartCoroutine(dialog.enzySpricht(next));
        }




        if (nextKind == "t")
        {

            dialog.callTextChoice();
        }

        if (nextKind == "e")
        {
            dialog.endDialog();
        }
    }
}
