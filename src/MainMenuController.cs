/*
 * Button handlers for the main menu: Credits and Controls open a page and hide box and kat, and
 * DisableAllPages closes both pages and shows them again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour
{
    public GameObject creditsPage;
    public GameObject controlsPage;
    public GameObject box, kat;

    public void DisableAllPages()
    {
        creditsPage.SetActive(false);
        controlsPage.SetActive(false);
        box.SetActive(true);
        kat.SetActive(true);
    }

    public void PlayGame()
    {
        // Loads by name through SceneManager directly, not via SceneManagement.
        SceneManager.LoadScene("InicioJuego");
    }

    public void Credits()
    {
        creditsPage.SetActive(true);
        box.SetActive(false);
        kat.SetActive(false);
    }

    public void Controls()
    {
        controlsPage.SetActive(true);
        box.SetActive(false);
        kat.SetActive(false);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
