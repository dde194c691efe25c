/*
 * Accepts a carried part at a circuit station: when the player is in the trigger and presses E,
 * the part is checked against the current phase. A match advances the marble checkpoint, shows the
 * matching installed part, frees the PickableManager and switches game mode through GameManager. A
 * mismatch puts the part back where it started. gamePhase counts completed insertions and indexes
 * circuitPickables.
 */
using UnityEngine;

public class CircuitCompleter : MonoBehaviour
{
    public Pickable[] circuitIngamePickables;
    public GameObject[] circuitPickables;

    /// <summary>
    /// Phase whose part is expected next; also the index into circuitPickables, so that array needs
    /// one entry per phase.
    /// </summary>
    public int gamePhase;
    public bool playerInside, playerHasPickable;

    MarbleCheckPoints marbleCheckPoints;
    PickableManager pM;

    private void Awake()
    {
        pM = FindObjectOfType<PickableManager>();
        marbleCheckPoints = FindObjectOfType<MarbleCheckPoints>();
    }

    void Start()
    {
        HideAllPickables();
    }

    private void HideAllPickables()
    {
        foreach (GameObject pickable in circuitPickables)
            pickable.SetActive(false);
    }

    private void InsertPickable(Pickable pickable)
    {
        //Si es el pickable de esta fase
        if(pickable.phasePickable == gamePhase)
        {
            marbleCheckPoints.currentCheckPoint++;
            marbleCheckPoints.LoadCheckPoint(marbleCheckPoints.currentCheckPoint);

            Debug.Log("Fase 1");
            pickable.gameObject.SetActive(false);
            // Indexed before gamePhase++ so phase 0 shows element 0; e.g. gamePhase 1 shows
            // circuitPickables[1], then becomes 2.
            circuitPickables[gamePhase].SetActive(true);
            //Reseteamos PickableManager
            pM.EnablePickables();
            pM.pickedUp = false;
            pM.pickableEnabled = false;

            gamePhase++;


            GameManager.instance.ChangeGamemode();
        }
        else
        {
            Debug.Log("Fase 1?");
            //Reseteamos al pickable que se acaba de coger
            pM.pickableTaken.ResetPosition();
            pM.EnablePickables();
            //Reseteamos el PickableManager
            pM.pickedUp = false;
            pM.pickableEnabled = false;
            pickable.canPickUp = true;
            // Restores the parent that TakePickable recorded, detaching the part from the cat's
            // mouth.
            pickable.transform.SetParent(pM.pickableParent);
        }

    }

    void Update()
    {
        //Si esta dentro, tiene un pickable en el maletero y ha pulsado e
        if (playerInside && playerHasPickable && pM.pickedUp && Input.GetKeyDown(KeyCode.E))
        {
            // Only reached while a part is carried, so pickableTaken was set by TakePickable.
            InsertPickable(pM.pickableTaken);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            playerInside = true;

            // Entering while already carrying a part marks the player as able to insert it.
            if (pM.pickedUp)
                playerHasPickable = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInside = false;

            if (pM.pickedUp)
                playerHasPickable = true;
        }  
    }
}
