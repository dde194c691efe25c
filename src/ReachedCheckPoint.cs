/*
 * Switches game mode when the marble enters, then disables its own MeshCollider so this fires only
 * once.
 */
using UnityEngine;

public class ReachedCheckPoint : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Marble"))
        {
            GameManager.instance.ChangeGamemode();
            GetComponent<MeshCollider>().enabled = false;
        }
    }
}
