/*
 * Loads a scene by name through Unity's SceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManagement : MonoBehaviour
{
    public void Load(string level)
    {
        SceneManager.LoadScene(level);
    }
}
