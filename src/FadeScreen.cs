/*
 * Covers the screen with fadeTexture through the immediate-mode GUI and holds it for five seconds.
 * It then starts menuMusic, looped at volume 0.3, and fades the texture out. Start launches
 * BeginFade, which sets startFade after its delay. OnGUI reads that flag and from then on lowers
 * alpha and writes it into GUI.color before drawing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeScreen : MonoBehaviour
{
    private bool startFade=false;
    private float alpha = 1;
    private float fadeDir=-1;
    public Texture2D fadeTexture;
    public int drawDepth = -1000;
    public AudioSource audiotoPlay;
    public AudioClip menuMusic;
    [Range(.1f,1f)]
    public float fadespeed;


    private void Start()
    {
        StartCoroutine(BeginFade());
        // StartCoroutine runs BeginFade only up to its first yield, so this assignment is done
        // long before the wait ends and the source is used.
        audiotoPlay = this.gameObject.GetComponent<AudioSource>();
    }

    IEnumerator BeginFade()
    {
        yield return new WaitForSeconds(5f);
        startFade = true;
        audiotoPlay.clip = menuMusic;
        audiotoPlay.Play();
        audiotoPlay.loop = true;
        audiotoPlay.volume = .3f;
    }

    private void OnGUI()
    {
        if (startFade)
        {
            // fadeDir is -1, so alpha only falls, once a frame on the repaint pass; at fadespeed 0.5
            // it goes from 1 to 0 in about two seconds.
            if (Event.current.type == EventType.Repaint)
            {
                alpha += fadeDir * fadespeed * Time.deltaTime;
            }
            alpha = Mathf.Clamp01(alpha);

            Color newColor = GUI.color;
            newColor.a = alpha;

            GUI.color = newColor;
            GUI.depth = drawDepth;

        }


         // Runs on every GUI event; until startFade is set, GUI.color is left untouched, so the
         // texture covers the whole screen.
         GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
    }
}
