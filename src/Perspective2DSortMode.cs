/*
 * Makes the attached camera sort transparent objects orthographically, in edit mode too.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class Perspective2DSortMode : MonoBehaviour
{
    void Awake()
    {
        GetComponent<Camera>().transparencySortMode = TransparencySortMode.Orthographic;
    }
}
