/*
 * Forwards the object's own enable and disable to events set in the inspector; resetUIpanels hides
 * every direct child of UIPanels.
 */
using UnityEngine;

public class Menue : MonoBehaviour
{
    //  Haupt-Skript für alle Menüs

public GameObject UIPanels;

public UnityEngine.Events.UnityEvent onEnable;

public UnityEngine.Events.UnityEvent onDisable;

private void OnDisable()
{
onDisable.Invoke();
}

private void OnEnable()
{
onEnable.Invoke();
}

public void resetUIpanels()
{
foreach (Transform it in UIPanels.transform)
{
it.gameObject.SetActive(false);
}
}
}
