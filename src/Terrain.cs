/*
 * Tiles endless ground by cloning. Every 0.2 seconds the Blasen coroutine checks the player
 * position against this tile's square and spawns a neighbouring copy when the player nears an
 * edge. Once the player is back in the inner area, it deletes every other Terrain-tagged object.
 * Each copy runs the same script, so whichever tile the player stands on keeps the grid going.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Terrain : MonoBehaviour
{
    int i, n;
    bool left, top, right, bottom, lefttop, righttop, rightbottom, leftbottom;
    public int Randabstand = 5;
    public int TerrainWidth = 200;
    public GameObject player;
    float X, Z;

    void Start()
    {
        // Requires an object tagged Player. The tile covers X to X + TerrainWidth on x and Z to Z
        // + TerrainWidth on z.
        player = GameObject.FindGameObjectWithTag("Player");
        X = transform.position.x;
        Z = transform.position.z;
        print("X=" + X + " Z=" + Z);

        StartCoroutine("Blasen");
    }

    void Update()
    {

    }

    IEnumerator Blasen()
    {
        i++;
        Vector3 p = player.transform.position;

        //löschen
        if (p.x > X + Randabstand && p.x < X + (TerrainWidth - Randabstand) && p.z > Z + Randabstand && p.z < Z + TerrainWidth - Randabstand)
        {
            // With width 200 and margin 5, a player between 5 and 195 on both axes is inside. All
            // other tiles are then removed, and the edge flags are cleared so those neighbours can
            // be spawned again.
            foreach (GameObject go in GameObject.FindGameObjectsWithTag("Terrain"))
            {
                if (go != gameObject)
                {
                    Destroy(go);
                }
            }
            left = false;
            bottom = false;
            top = false;
            right = false;
        }

        //klonen:

        //linkes Terrain
        if (p.x < X + Randabstand && p.x > X && !left)
        {
            n++;
            // For example, a player at X + 3 spawns a copy at X - 200. Setting the copy's right
            // flag before its Start runs keeps it from cloning back onto this tile.
            GameObject t = Instantiate(this, transform.position - new Vector3(TerrainWidth, 0, 0), Quaternion.identity).gameObject;
            t.GetComponent<Terrain>().right = true;
            left = true;
        }

        //rechtes Terrain
        if (p.x > X + (TerrainWidth - Randabstand) && p.x < X + TerrainWidth && !right)
        {
            GameObject t = Instantiate(this, transform.position + new Vector3(TerrainWidth, 0, 0), Quaternion.identity).gameObject;
            t.GetComponent<Terrain>().left = true;
            right = true;
        }

        //unteres Terrain
        if (p.z < Z + Randabstand && p.z > Z && !bottom)
        {
            GameObject t = Instantiate(this, transform.position - new Vector3(0, 0, TerrainWidth), Quaternion.identity).gameObject;
            t.GetComponent<Terrain>().top = true;
            bottom = true;
        }

        //oberes Terrain
        if (p.z > Z + (TerrainWidth - Randabstand) && p.z < Z + TerrainWidth && !top)
        {
            GameObject t = Instantiate(this, transform.position + new Vector3(0, 0, TerrainWidth), Quaternion.identity).gameObject;
            t.GetComponent<Terrain>().bottom = true;
            top = true;
        }

        yield return new WaitForSeconds(0.2f);
        // Restarting itself after the wait repeats the check for as long as the tile exists.
        StartCoroutine("Blasen");
    }
}
