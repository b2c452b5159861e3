/*
 * Shows the time since Start as hours:minutes:seconds, recomputed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerController : MonoBehaviour {
    public Text TimeCounter; //The Text whose value we need to change using script
    private float starttime;
    private int hours;
    private int minutes;
    private int seconds;

    void Start()
    {
        TimeCounter = GetComponent<Text>();
        starttime = Time.time;
        print("Starttime: " + starttime);
    }
    void Update()
    {
        float t = Time.time - starttime;

        print(t.ToString("f0"));
        hours = (int)t / 3600;
        // For t = 3725 s this gives 1, 2 and 5, shown as 1:2:5 with no zero padding.
        minutes = (int)t / 60 % 60;

        seconds = (int)(t % 60);

        TimeCounter.text = hours + ":" + minutes + ":" + seconds;
    
    }
}
