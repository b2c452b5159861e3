/*
 * Marker for an NPC. initAnzeiger sets the target and its friendly or hostile color. Each frame
 * the marker fades with distance from the player and slides sideways by the target's bearing.
 * Nothing happens until a target is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPCAnzeiger : MonoBehaviour
{
    // Anzeiger für zB Gegner NPC's

private GameController gc;

private Transform playerTr;

private Transform npc;

public Color friendlyColor;

public Color hostileColor;

CanvasGroup canvasGr;


void Start()
{
gc = GameController.Instance;
playerTr = gc.player.transform;
canvasGr = GetComponent<CanvasGroup>();
}

public void initAnzeiger(Transform NPCtransform, bool feindlich = false)
{
npc = NPCtransform;
if (feindlich)
{
GetComponent<Image>().color = hostileColor;
}
else
{
GetComponent<Image>().color = friendlyColor;
}
}

void Update()
{
if (!npc) { return; }
float distan = Vector3.Distance(playerTr.position, npc.position);
// Opacity is 7 divided by the distance: 7 units give 1, 35 units give 0.2, and anything farther
// hides the marker.
float fadeFaktor = 7 / distan;
if (fadeFaktor < 0.2f)
{
canvasGr.alpha = 0;
return;
}
else
{
canvasGr.alpha = fadeFaktor;
}
Vector3 dirToTarget = playerTr.InverseTransformPoint(npc.position);
// Bearing in degrees from the player's forward direction, right positive, at 2.5 units per degree;
// e.g. 30° puts the marker 75 to the right.
float angle = Mathf.Atan2(dirToTarget.x, dirToTarget.z) * Mathf.Rad2Deg;
transform.localPosition = new Vector3(angle * 2.5f, 0, 0);
}

}
