/*
 * Loads the scene named SceneToLoad through SceneManagement when a collider tagged "Marble" enters
 * this trigger.
 */
using UnityEngine;

public class LoadSceneOntriggerEnter : MonoBehaviour
{
    private SceneManagement sceneManagement;
    public string SceneToLoad;

    private void Awake()
    {
        sceneManagement = FindObjectOfType<SceneManagement>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Marble")
            sceneManagement.Load(SceneToLoad);
    }
    
}
