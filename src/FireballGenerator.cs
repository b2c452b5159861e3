/*
 * While enabled, spawns toSpawn every spawnTime seconds at a random integer offset: x from −7 to
 * 6, z from −8 to 7. Each spawn lowers activityTimer by spawnTime; at zero, RuhePhase counts
 * sleepTimer down before spawning again with both timers reset. Example: spawnTime 1 gives ten
 * spawns one second apart, then four seconds of rest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireballGenerator : MonoBehaviour
{
    public GameObject toSpawn;
    public float spawnTime;
    public int ruhezeit;

    public float activityTimer = 10f;
    public float sleepTimer = 4f;

    private void OnEnable()
    {
        // Started by name so that OnDisable can stop it with the same string.
        StartCoroutine("SpawnFireball");
    }

    private void OnDisable()
    {
        StopCoroutine("SpawnFireball");
    }

    private IEnumerator SpawnFireball()
    {
        Vector3 spawnPos = transform.position + new Vector3(Random.Range(-7, 7), 0, Random.Range(-8, 8));
        Instantiate(toSpawn, spawnPos, Quaternion.identity);


        yield return new WaitForSeconds(spawnTime);

        activityTimer -= spawnTime;

        if (activityTimer > 0)
        {
            StartCoroutine("SpawnFireball");
        }
        else
        {
            StartCoroutine("RuhePhase");
        }
    }

    private IEnumerator RuhePhase()
    {

        activityTimer = 10;
        sleepTimer -= spawnTime;
        yield return new WaitForSeconds(spawnTime);

        if (sleepTimer > 0)
        {

            StartCoroutine("RuhePhase");
        }
        else
        {
            sleepTimer = 4;


            StartCoroutine("SpawnFireball");
        }
    }
}
