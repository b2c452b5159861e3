/*
 * Shows a five-second Loading hint on the given hinweis1 and then destroys this object.
 */
using UnityEngine;

public class showLoadingHinweis : MonoBehaviour
{
    public hinweis1 Hinweis;

    public void show()
    {
        Hinweis.Add("Loading...", "", 5, 0, false);
        Destroy(gameObject, 0);
    }
}
