/*
 * Each frame, shows the prompt above the highlighted part, shifted by offset, and hides it while
 * nothing is highlighted or a part is already carried.
 */
using UnityEngine;
using UnityEngine.UI;

public class PressEPickableMessage : MonoBehaviour
{
    PickableManager pickableManager;
    public Vector3 offset;
    public GameObject eMessage;
    public string message;

    private void Awake()
    {
        // Reads the PickableManager on this same GameObject.
        pickableManager = GetComponent<PickableManager>();
    }

    void Update()
    {
        if (pickableManager.pickedUp)
        {
            eMessage.SetActive(false);
            return;
        }

        if (pickableManager.pickableEnabled)
        {
            eMessage.transform.position = pickableManager.enabledPickable.transform.position + offset;
            eMessage.GetComponentInChildren<Text>().text = message;
            eMessage.SetActive(true);
        }
        else  
            eMessage.SetActive(false);
    }
}
