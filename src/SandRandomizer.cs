/*
 * Gives the sprite a random size of 5 to 19 by 1 to 4 units at start.
 */
using UnityEngine;

public class SandRandomizer : MonoBehaviour {

    private SpriteRenderer sr;
    // Use this for initialization
    void Start()
    {
        sr = gameObject.GetComponent<SpriteRenderer>();
        int sizeX = Random.Range(5, 20);
        int sizeY = Random.Range(1, 5);
        sr.size = new Vector2(sizeX,sizeY);
    }
	
}
