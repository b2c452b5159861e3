/*
 * Nine to twelve seconds after start, shows the active mission's text as a seven-second hint; the
 * integer Random.Range excludes 13.
 */
using UnityEngine.UI;
using UnityEngine;

public class showMission : MonoBehaviour
{
    GameController gc = GameController.Instance;

    void Start()
    {
        Invoke("showMission1", Random.Range(9, 13)); 
      }

   void showMission1()
    {
        gc.hinweis1.Add(gc.missionen[gc.aktiveMission].missionstext, "", 7, 0, false, true);
    }

 }
