using UnityEngine;

/// <summary>
/// Shows the fountain's HP as a row of pictograms: of its children, the first HP are shown and the
/// rest hidden.
/// </summary>
public class PiktoreiheBrunnen : MonoBehaviour
{
    public void UpdatePictos(int HP)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i < HP);
        }
    }
}
