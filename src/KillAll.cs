/*
 * Kill opens the player's end menu, then calls AddDamage with a Hit(500f) on each feindlich NPC1
 * closer than killRadius to the player. Finally it posts the number of NPCs hit as a hint.
 */
using UnityEngine;

public class KillAll : MonoBehaviour
{

    public float killRadius = 200f;
    public NPC1[] NPCs;
    int i;

    public void Kill()
    {
        GameObject p = GameController.Instance.player;
        p.GetComponent<Player>().EndMenue();

        Vector3 playerpos = p.transform.position;
        // The search runs on each call and replaces whatever the NPCs array held before.
        NPCs = FindObjectsOfType(typeof(NPC1)) as NPC1[];

        foreach (NPC1 k in NPCs)
        {
            if (Vector3.Distance(playerpos, k.transform.position) < killRadius)
            {
                if (k.feindlich)
                {
                    k.AddDamage(new Hit(500f), null);
                    i++;
                }

            }

        }
        GameController.Instance.hinweis1.Add("Killed " + i + " NPCs", "Erschrocken", 3f, 1f, false, true);
        // Resetting i makes the next call count from zero.
        i = 0;
    }

}
