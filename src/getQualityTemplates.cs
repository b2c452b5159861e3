/*
 * Each enable refills the dropdown with six fixed labels and selects the current quality level.
 * Selection is by index, so label i stands for quality level i.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class getQualityTemplates : MonoBehaviour
{
    private Dropdown dropdown;

    void OnEnable()
    {
        dropdown = GetComponent<Dropdown>();
        dropdown.ClearOptions();
        dropdown.AddOptions(qualitaetsStufen);

        dropdown.value = QualitySettings.GetQualityLevel();

    }

    private List<string> qualitaetsStufen = new List<string>
    { "Very Low", "Low", "Medium","High","Very High","Ultra" };
    
}
