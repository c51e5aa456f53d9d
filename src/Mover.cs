using UnityEngine;

/// <summary>
/// Moves the object along x by speed every frame, so the rate depends on frame rate.
/// </summary>
public class Mover : MonoBehaviour
{
    public float speed;
    // Update is called once per frame
    void Update()
    {
        transform.position = transform.position + new Vector3(speed, 0, 0);
    }
}
