/*
 * Only looks up the scene's SceneManagement object when it wakes.
 */
using UnityEngine;

public class LoadSceneOnTimeUp : MonoBehaviour
{
    private SceneManagement sceneManagement;

    private void Awake()
    {
        sceneManagement = FindObjectOfType<SceneManagement>();
    }
}
