/*
 * Shows a countdown: the text gives the whole days left until ankunft, out of the days from abflug
 * to ankunft, and the Image fills by the share already gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ring : MonoBehaviour
{
    public System.DateTime abflug;
    public System.DateTime ankunft;
    public System.DateTime now;
    public int daysLeft;
    public int gesamtTage;
    public double Tageweg;
    // Start is called before the first frame update
    void Start()
    {
        gesamtTage = 41;
        abflug = new System.DateTime(2026, 9, 1);
        ankunft = new System.DateTime(2026, 9, 17);
        now = System.DateTime.Now;
        // Days counts whole days only, e.g. 3.9 days left show as 3.
        daysLeft = (ankunft - now).Days;
        Tageweg = (ankunft - abflug).TotalDays;
        transform.GetChild(0).GetComponent<Text>().text = "Days left: " + daysLeft + "\nfrom " + Tageweg + " days";
        // For example, 5 days left of 20 gives 1 - 5/20 = 0.75.
        GetComponent<Image>().fillAmount = 1 - daysLeft / (float)Tageweg;
    }
}
