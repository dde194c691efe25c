/*
 * Shows a prompt object while the player, already carrying a part, is inside the trigger; reads
 * playerHasPickable from a CircuitCompleter on the same GameObject.
 */
using UnityEngine;

public class CircuitCompleterMessage : MonoBehaviour
{
    public GameObject message;

    CircuitCompleter cC;

    private void Awake()
    {
        cC = GetComponent<CircuitCompleter>();
    }

    private void Start()
    {
        // Hidden at start so it appears only on entry.
        message.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && cC.playerHasPickable)
        {
           message.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" && cC.playerHasPickable)
        {
            message.SetActive(false);
        }
    }
}
