/*
 * Turns this object every frame so its forward axis points at cam.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    public GameObject cam;

    void Update()
    {
        transform.LookAt(cam.transform.position);
    }
}
