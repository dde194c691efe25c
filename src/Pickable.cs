using UnityEngine;

/// <summary>
/// A part the cat can select and carry; phasePickable sets the circuit phase it fits.
/// </summary>
public class Pickable : MonoBehaviour
{
    public int phasePickable; //Que fase en la que puedo usar este pickable
    //Usado para que cuando he cogido el pickable no se habilite la opcion de coger de nuevo(mantengo el E)
    public bool canPickUp;
    public bool pickableEnabled;
    public Material activeMaterial;
    bool playerInside;
    public Vector3 pos;
    public Quaternion rotation;

    public PickableManager pickableManager;

    private void Awake()
    {
        // The scene's start pose, restored by ResetPosition after a wrong insertion.
        pos = transform.position;
        rotation = transform.rotation;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Entering takes the selection from whatever part was selected before.
        if(other.CompareTag("Player"))
        {
            if(canPickUp)
            {
                //Si ya he habilitado un pickable, lo deshabilito
                pickableManager.DisableCurrentPickableSelected();
                //Pickable habilitado sustituye al enabledPickable
                pickableManager.SelectPickable(this);
                //Se habilita
                Enable();
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Leaving clears the manager's selection even when another part holds it.
        if (other.CompareTag("Player"))
        {
            if(canPickUp)
            {
                //Si ya he habilitado un pickable, lo deshabilito
                pickableManager.DisableCurrentPickableSelected();
                //Se deshabilita
                Disable();
            }
        }
    }

    /// <summary>
    /// Reselects while standing inside once the manager has no selection, for example after leaving
    /// an overlapping part.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            //Si puedes hacer pickup y no hay pickable habilitado
            if (canPickUp)
            {
                //Si no ha habilitado otro, lo habilita
                if(!pickableManager.pickableEnabled)
                {
                    //Si ya he habilitado un pickable, lo deshabilito
                    pickableManager.DisableCurrentPickableSelected();
                    //Pickable habilitado sustituye al enabledPickable
                    pickableManager.SelectPickable(this);
                    //Se habilita
                    Enable();
                }
            }
        }
    }

    void Update()
    {
        CheckPressingE();
    }

    public void Enable()
    {
        pickableEnabled = true;
    }

    public void Disable()
    {
        pickableEnabled = false;
    }

    void CheckPressingE()
    {
        // Every selected part checks E; only one is selected at a time, so one pickup happens.
        if (Input.GetKeyDown(KeyCode.E) && pickableEnabled)
        {
            PickUp();
        }
    }

    public void ResetPosition()
    {
        transform.position = pos;
        transform.rotation = rotation;
    }

    /// <summary>
    /// canPickUp stays false even when the manager refuses the take, until EnablePickables runs.
    /// </summary>
    void PickUp()
    {
        pickableManager.TakePickable(this);
        Disable();
        canPickUp = false;
    }
}
