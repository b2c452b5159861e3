/*
 * Destroys its own object as soon as the mouse leaves it.
 */
using UnityEngine;

public class contextMenu : MonoBehaviour
{
    public void OnMouseExit()
    {
        Destroy(gameObject);
    }
}
