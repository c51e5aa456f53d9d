using UnityEngine;

/// <summary>
/// Scrolls left and wraps every tileWidth units, so the tile must repeat seamlessly at that width.
/// </summary>
public class Done_BGScroller : MonoBehaviour
{
    public float scrollSpeed;
    public float tileWidth; 
    Vector3 startPosition;

    // Use this for initialization
    void Start()
    {
        startPosition = transform.position;
    }

    // Update is called once per frame
    void Update () {
        // Mathf.Repeat keeps the offset in 0..tileWidth; for example speed 2 at time 7 with width
        // 10 gives 4.
        float newPosition = Mathf.Repeat(Time.time * scrollSpeed, tileWidth);
        transform.position = startPosition + Vector3.left * newPosition;
    }
}
