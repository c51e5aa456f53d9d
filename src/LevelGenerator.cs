/*
 * Once a second, spawns a toSpawn copy at x 200 with a height that random-walks by up to 10 units,
 * kept between -80 and 0. Each copy is destroyed after 15 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelGenerator : MonoBehaviour
{
    public GameObject toSpawn;
    float lastSpawn = -80;
    void Start()
    {
        StartCoroutine(SpawnObject());
    }


    IEnumerator SpawnObject()
    {

        yield return new WaitForSeconds(1f);

        float rand = Random.Range(-10f, 10f);

        // Example: lastSpawn -75 and rand -8 give -83, so lastSpawn becomes -72 and the spawn
        // lands at -80.
        if (rand + lastSpawn < -80)
        {
            lastSpawn = -80 - rand;
        }

        if (rand + lastSpawn > 0)
        {
            lastSpawn = -rand;
        }

        GameObject go;
        go = Instantiate(toSpawn, new Vector3(200, rand + lastSpawn, 0), Quaternion.identity);


        lastSpawn = rand + lastSpawn;

        Destroy(go, 15);

        StartCoroutine(SpawnObject());
    }

    void Update()
    {

    }


}
