using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns obstacles forever with random timing, height, size and speed, all scaled by the player's
/// difficulty.
/// </summary>
public class Spawner : MonoBehaviour
{
    [SerializeField]
    GameObject[] itemsToSpawn;
    float waitTime;
    float yRange;
    float floor;
    int itemIndex = 0;
    float moveSpeed;
    float sizeRange;
    float difficultyModifier;
    int hardMode = 1;
    [SerializeField]
    PlayerController pc;
    int helperCounter;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Spawn());
    }


    /*
    * This coroutine is used to spawn cocoons, worms, and sand.
    * The interval to wait between these spawns is random and so
    * is the spawns y coordinates.
    */
    IEnumerator Spawn()
    {
        waitTime = Random.Range(2f, 6f); //time
        // The int overload excludes the maximum, so every index of itemsToSpawn is possible.
        itemIndex = Random.Range(0, itemsToSpawn.Length); //cocoon, worm, or sand

        yRange = Random.Range(-70f, 70f); //position
        moveSpeed = Random.Range(-2, -.5f); //speed
        sizeRange = Random.Range(-25f, 25f); //size

        difficultyModifier = pc.difficulty; //the difficulty of our game

        // Counts non-zero picks; the tenth forces item 0 and resets the count.
        if (itemIndex != 0) 
        {
            helperCounter++;
            //helps predict randomize so no large amounts of worms and build up on top of each other
        }

        if (helperCounter>=10)
        {
            itemIndex = 0;
            helperCounter = 0;
        }

        // Difficulty is taken off the wait, so at difficulty 2 a roll of 2 to 6 seconds becomes 0
        // to 4, and a non-positive result waits no time at all.
        yield return new WaitForSeconds(waitTime- difficultyModifier); 

        /*we start to have a chance for the worms to spawn on the right side of the level,
        * hardmode is the term given to the randomization of the spawn of the right versus left.
        */
        if (difficultyModifier>=2) 
        {
            // The int overload returns -1 or 0, and 0 becomes 1, so the two sides are equally
            // likely.
            hardMode = Random.Range(-1, 1);
            //this helps ensure that the spawncode does not spawn a zero,
            //if zero is spawned this will cause the sand and cocoons to spawn above
            //the position their supposed to be.
            if (hardMode == 0)
            {
                hardMode = 1; 
            }
            print("hardmode is " + hardMode);
        }

        //We create our gameobject that we are spawning
        GameObject go;
        // hardMode 1 spawns at x 150 and -1 at x -150.
        go = Instantiate(itemsToSpawn[itemIndex], new Vector3(150 * hardMode, yRange, 0), Quaternion.identity);
        
        // A negative hardMode flips the velocity so the object still moves toward the player.
        moveSpeed = moveSpeed * hardMode; //rungs and worms are set to fly towards the player.

        if(moveSpeed<0)//the objects moving left have to be rotated
        {
            go.transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        

        if (go.GetComponent<SpriteRenderer>())
        {
            if (go.name.Contains("prop"))//giving the propellors their y coordinate and resetting size
            {
                // Propellers ignore yRange and are always placed at y -70.
                go.transform.position = new Vector3(150 * hardMode, -70, 0);
            }
            else
            {
                //cocoons and worms get different sizes.
                go.transform.localScale += new Vector3(sizeRange * difficultyModifier, sizeRange * difficultyModifier, sizeRange * difficultyModifier);
            }
        }

        // Every spawned prefab needs a Mover component.
        go.GetComponent<Mover>().speed = moveSpeed*difficultyModifier; //each spawned object scales in speed based on difficulty level.
        Destroy(go, 30); //destroys each of the temp spawn objects

        //restarts the coroutine
        StartCoroutine(Spawn());
    }
}
