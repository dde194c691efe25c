/*
 * Sends the marble back to the current checkpoint when it touches this trigger.
 */
using UnityEngine;

public class MarbleDeathTrigger : MonoBehaviour
{
    MarbleCheckPoints marbleCheckPoints;

    private void Awake()
    {
        marbleCheckPoints = FindObjectOfType<MarbleCheckPoints>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Marble"))
        {
            marbleCheckPoints.LoadMarbleOnLastCheckpoint();
        }
    }

    /// <summary>
    /// Repeats the respawn each physics step for as long as the marble is still inside.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Marble"))
        {
            marbleCheckPoints.LoadMarbleOnLastCheckpoint();
        }
    }
}
