using UnityEngine;

public class SetInactiveAtStart : MonoBehaviour
{
    private void Awake()
    {
        gameObject.SetActive(false);
    }
}
