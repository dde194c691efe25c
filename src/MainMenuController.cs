using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu buttons; each page hides box and kat, DisableAllPages brings them back.
/// </summary>
public class MainMenuController : MonoBehaviour
{
    public GameObject creditsPage;
    public GameObject controlsPage;
    public GameObject box, kat;

    public void DisableAllPages()
    {
        creditsPage.SetActive(false);
        controlsPage.SetActive(false);
        box.gameObject.SetActive(true);
        kat.gameObject.SetActive(true);
    }

    public void PlayGame()
    {
        // Scene is loaded by name, so it must be in the build settings.
        SceneManager.LoadScene("InicioJuego");
    }

    public void Credits()
    {
        creditsPage.SetActive(true);
        box.gameObject.SetActive(false);
        kat.gameObject.SetActive(false);
    }

    public void Controls()
    {
        controlsPage.SetActive(true);
        box.gameObject.SetActive(false);
        kat.gameObject.SetActive(false);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
