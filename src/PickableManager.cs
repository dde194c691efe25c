/*
 * Tracks the parts the cat can carry: which one is highlighted for pickup, which one is carried,
 * and whether pickup is allowed. TakePickable attaches a part to the cat's mouth and blocks all
 * others until CircuitCompleter clears pickedUp and calls EnablePickables.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickableManager : MonoBehaviour
{
    public Transform catMouth;
    public Transform pickableContainer;
    public Pickable[] pickables;
    public bool pickableEnabled;
    public Pickable enabledPickable;
    public bool canPickUp; //Controla si puedo coger el pickable
    public Pickable pickableTaken;
    public bool pickedUp; //Si ya hemos hecho pickup del pickable
    Vector2 lastPickablePos;
    public Transform pickableParent;

    public GameObject pickableCanvas;
    public Text pickableCanvasText;

    private void Awake()
    {
        pickables = new Pickable[pickableContainer.childCount];

        for (int i = 0; i < pickableContainer.childCount; i++)
        {
            pickables[i] = pickableContainer.GetChild(i).GetComponent<Pickable>();
        }
    }

    private void Start()
    {
        EnablePickables();
    }

    public void SelectPickable(Pickable pickable)
    {
        pickableEnabled = true;
        enabledPickable = pickable;
    }
    //Desabilita el pickable guardado en enabledPickable
    public void DisableCurrentPickableSelected()
    {
        // Only one pickable is highlighted at a time; this clears it before another is selected.
        if (pickableEnabled)
        {
            enabledPickable.Disable();
            pickableEnabled = false;
        }
    }

    public void DisablePickables()
    {
        foreach (Pickable pickable in pickables)
        {
            pickable.canPickUp = false;
        }
    }
    public void EnablePickables()
    {
        foreach (Pickable pickable in pickables)
        {
            pickable.canPickUp = true;
        }
    }

    //Coger un pickable
    public void TakePickable(Pickable pickable)
    {
        // Refuses while one part is already carried; canPickUp here is this manager's own flag,
        // separate from each Pickable's.
        if (canPickUp && !pickedUp)
        {
            // The original parent is kept so CircuitCompleter can put a rejected part back under
            // it.
            pickableParent = pickable.transform.parent;
            pickedUp = true;
            pickableTaken = pickable;
            //Asociar pickable a la posicion de la cabeza del gato
            pickable.transform.position = catMouth.position;
            pickable.transform.rotation = catMouth.rotation;
            // Set after position and rotation, so the part keeps the mouth pose as it is
            // reparented.
            pickable.transform.parent = catMouth;
            DisablePickables();
        }
    }
}
