/*
 * Moves the player's Rigidbody2D from the Horizontal and Vertical axes. Particle hits grow its
 * scale, and contact with objects tagged Enemy shrinks it; when it is too small to shrink, the
 * Menu scene loads. Update raises the public difficulty by 0.1 per minute of play, and Spawner
 * reads that value. canBeHurt is shared between the collision handler and Invincible, which clears
 * it for 2.4 seconds while the sprite blinks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    private Rigidbody2D rb2D;
    float thrust = 30;
    private AudioSource audios;
    private SpriteRenderer sr;
    bool canBeHurt =true;
    [SerializeField]
    public float difficulty = 1;
    /// <summary>
    /// Cap on the uniform scale; it rises by 5 once the hit count passes its current value.
    /// </summary>
    float maxBubbleSize = 25;
    int bubbleSizeCount = 0;
    float timePlayed;

    [SerializeField]
    float difficultyCounter = 0;

    [SerializeField]
    private GameObject accessibilityIcons;
    [SerializeField]
    private GameObject[] icons;
    private bool accessibilityEnabled = false;


    // Use this for initialization
    void Start()
    {
        rb2D = gameObject.GetComponent<Rigidbody2D>();
        audios = gameObject.GetComponent<AudioSource>();
        sr = gameObject.GetComponent<SpriteRenderer>();
        // A missing key reads as 0, so the icon parent stays hidden unless the menu stored a
        // nonzero value.
        accessibilityEnabled = PlayerPrefs.GetInt("accessible") == 0 ? false : true;


        if (accessibilityEnabled)
        {
            accessibilityIcons.SetActive(true);
        }
        else
        {
            accessibilityIcons.SetActive(false);
        }

    }

    private void Update()
    {
        timePlayed += Time.deltaTime;
        difficultyCounter += Time.deltaTime;
        // Example: difficulty starts at 1, so after two minutes it is 1.2 and the counter has
        // reset twice.
        if (difficultyCounter >= 60)
        {
            difficulty += .1f;    
            difficultyCounter = 0;
        }
    }

    void FixedUpdate()
    {
        // Sideways thrust is half the vertical thrust: 15 against 30 per physics step. icons needs
        // four entries: 0 up, 1 down, 2 right, 3 left. Each goes fully opaque while its direction
        // is held and half transparent otherwise.
        if (Input.GetAxis("Horizontal")>0)
        {
            rb2D.AddForce(transform.right * thrust/2);
            icons[2].GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
        }
        else
        {
            icons[2].GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.5f);
        }

        if (Input.GetAxis("Horizontal") < 0)
        {
            icons[3].GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
            rb2D.AddForce(transform.right * thrust * -1/2);
        }
        else
        {
            icons[3].GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.5f);
        }

        if (Input.GetAxis("Vertical")>0)
        {
            icons[0].GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
            rb2D.AddForce(transform.up * thrust);
        }
        else
        {
            icons[0].GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.5f);
        }

        if (Input.GetAxis("Vertical")<0)
        {
            icons[1].GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
            rb2D.AddForce(transform.up * thrust * -1);
        }
        else
        {
            icons[1].GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.5f);
        }
    }
    

    //wind collide
    void OnParticleCollision(GameObject coll)
    {
        audios.Play();
        // Only x is checked, since the scale is always changed uniformly. Example: cap 25 and
        // scale 23 grow to 28, then are clamped back to 25.
        if (transform.localScale.x < maxBubbleSize)
        {
            transform.localScale += new Vector3(5, 5, 5);
        }
        if (transform.localScale.x > maxBubbleSize)
        {
            transform.localScale = new Vector3(maxBubbleSize, maxBubbleSize, maxBubbleSize);
        }
        // Every hit counts, even at the cap. After 26 hits at cap 25, the cap becomes 30 and the
        // count restarts, so the next raise needs 31 hits.
        bubbleSizeCount++;
        if (bubbleSizeCount > maxBubbleSize)
        {
            maxBubbleSize += 5;
            bubbleSizeCount = 0;
        }
    }

    //enemies collide
    void OnCollisionStay2D(Collision2D coll)
    {
        // OnCollisionStay2D fires every physics step while touching, so this flag limits damage to
        // one hit per invincibility window.
        if (canBeHurt)
        {
            if (coll.transform.tag == "Enemy")
            {
                StartCoroutine(Invincible());
                audios.Play();
                // Example: scale 10 shrinks to 5, and the next enemy hit at scale 5 loads the Menu
                // scene.
                if (transform.localScale.x > 5)
                {
                    transform.localScale += new Vector3(-5, -5, -5);
                }
                else
                {
                    SceneManager.LoadScene("Menu");
                }

            }
        }
    }

    /// <summary>
    /// Hides and shows the renderer twelve times over 24 waits of 0.1 seconds, then allows damage
    /// again after 2.4 seconds.
    /// </summary>
    IEnumerator Invincible()
    {
        canBeHurt = false;
        sr.enabled = false;
        yield return new WaitForSeconds(.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(.1f);
        sr.enabled = false;
        yield return new WaitForSeconds(.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(.1f);
        sr.enabled = false;
        yield return new WaitForSeconds(.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(.1f);
        sr.enabled = false;
        yield return new WaitForSeconds(.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(.1f);
        sr.enabled = false;
        yield return new WaitForSeconds(.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(.1f);
        sr.enabled = false;
        yield return new WaitForSeconds(.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(.1f);
        sr.enabled = false;
        yield return new WaitForSeconds(.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(.1f);
        sr.enabled = false;
        yield return new WaitForSeconds(.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(.1f);
        sr.enabled = false;
        yield return new WaitForSeconds(.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(.1f);
        sr.enabled = false;
        yield return new WaitForSeconds(.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(.1f);
        sr.enabled = false;
        yield return new WaitForSeconds(.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(.1f);
        sr.enabled = false;
        yield return new WaitForSeconds(.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(.1f);
        canBeHurt = true;
    }
}
