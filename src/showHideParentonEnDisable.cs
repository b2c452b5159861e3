/*
 * Dims the parent to 10% opacity while this object is enabled, by adding a CanvasGroup on enable
 * and destroying it on disable.
 */
using UnityEngine;

public class showHideParentonEnDisable : MonoBehaviour
{
    void OnEnable()
    {
        transform.parent.gameObject.AddComponent<CanvasGroup>().alpha = 0.1f;
    }

    void OnDisable()
    {
        Destroy(transform.parent.gameObject.GetComponent<CanvasGroup>());
    }
}
