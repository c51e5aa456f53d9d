/*
 * Hides the cursor, then picks one random music clip for the mainCamera source and one random
 * background. Every background is deactivated before the chosen one is enabled. ResetLevel waits
 * the clip's length and calls Start again, so both choices are redrawn each time a track ends, and
 * each pass starts another ResetLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSetup : MonoBehaviour
{

    [SerializeField]
    private AudioClip[] musicSelections;
    [SerializeField]
    private GameObject[] backgroundSelections;
    [SerializeField]
    private AudioSource mainCamera;

    private float musicTime;

    void Start()
    {
        Cursor.visible = false;
        // The int overload excludes the upper bound, so indices stay inside the arrays; an empty
        // array makes the indexing below throw.
        int j = Random.Range(0, musicSelections.Length);
        int i = Random.Range(0, backgroundSelections.Length);

        for (int x = 0; x < backgroundSelections.Length; x++)
        {
            if (backgroundSelections[x].activeSelf)
            {
                backgroundSelections[x].SetActive(false);

            }
        }

        mainCamera.clip = musicSelections[j];
        mainCamera.Play();
        backgroundSelections[i].SetActive(true);

        musicTime = mainCamera.clip.length;
        StartCoroutine(ResetLevel());
    }


    /*
    * This coroutine waits the duration of the audio clip and then re-runs the start function to randomize the backgrounds and music.
    */
    IEnumerator ResetLevel()
    {
        yield return new WaitForSeconds(musicTime);

        Start();
    }

}
