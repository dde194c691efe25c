/*
 * Snaps the main camera to a fixed viewpoint while the player is inside this trigger and
 * katCameraEnabled is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraChangeOnTriggerEnter : MonoBehaviour
{
    public Transform cameraPos;
    public Camera mainCamera;
    public float speed;
    public bool katCameraEnabled;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && katCameraEnabled)
        {
            mainCamera.transform.position = cameraPos.position;
            mainCamera.transform.rotation = cameraPos.rotation;
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Repeats each physics step while the player stays, putting the camera back whenever it
        // has moved off cameraPos.
        if (mainCamera.transform.position != cameraPos.position && other.CompareTag("Player") && katCameraEnabled)
        {
            mainCamera.transform.position = cameraPos.position;
            mainCamera.transform.rotation = cameraPos.rotation;
        }
    }
}
