/*
 * Registers this object's jsonTransform with GameController's Speichern and, on each speichern1
 * event, appends its JSON to Savestring with no separator.
 */
using UnityEngine;
// bla o.ä um jsontransform hinzuzufügen
public class Bla : MonoBehaviour
{
    string saveString;
    jsonTransform jsontransform;
    // Use this for initialization
    void Start()
    {
        jsontransform = GetComponent<jsonTransform>();
        GameController.Instance.GetComponent<Speichern>().jsT.Add(jsontransform);
        Speichern.speichern1 += speichern;
    }

    void speichern(Speichern s)
    {
        saveString = JsonUtility.ToJson(jsontransform);
        s.Savestring += saveString;
    }

    void OnDestroy()
    {
        // Unsubscribing stops the static event from calling back into a destroyed component.
        Speichern.speichern1 -= speichern;
    }

}
