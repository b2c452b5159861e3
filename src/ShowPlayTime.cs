/*
 * While enabled, updates a text label twice a second with the total play time as hh:mm:ss: the
 * stored play time plus the time since the player's start time.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowPlayTime : MonoBehaviour
{
    public Text text;

    private void OnEnable()
    {
        InvokeRepeating("showPlayTime", 0.02f, 0.5f);
    }

    private void OnDisable()
    {
        CancelInvoke();
    }

    void showPlayTime()
    {
        float st = GameController.Instance.playerScript.Starttime;
        float spielzeit = GameController.Instance.playerScript.Playtime +(Time.time-st);


        // Example: 3725 seconds gives 01:02:05; hours past 99 simply show more digits.
        string h = ((int)(spielzeit / 3600)).ToString();
        if (h.Length == 1) h = "0" + h;
        string m = ((int)(spielzeit / 60) % 60).ToString();
        if (m.Length == 1) m = "0" + m;
        string s = ((int)(spielzeit % 60)).ToString("f0");
        if (s.Length == 1) s = "0" + s;


        text.text = h + ":" + m + ":" + s;


    }


}
