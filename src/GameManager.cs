/*
 * A single scene-wide instance runs the countdown shown in timeText and loads the "FinalMalo"
 * scene once it reaches zero. It also toggles between the cat mode and the marble mode by
 * switching the marble and its camera on or off. Other scripts reach it through the static
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public float gameTime;
    public float timeLeft;
    public Text timeText;
    bool gameRunning;

    public CameraChangeOnTriggerEnter cCOTE;
    public bool gamemodeKat;
    public GameObject marble;
    public GameObject marbleCamera;

    SoundManager soundManager;
    SceneManagement sceneManagement;

    public static GameManager instance;

    private void Awake()
    {
        // A second GameManager destroys its own GameObject so instance keeps pointing at the
        // first.
        if (instance != null)
            Destroy(gameObject);
        else
            instance = this;

        soundManager = FindObjectOfType<SoundManager>();
        sceneManagement = FindObjectOfType<SceneManagement>();

        timeLeft = gameTime;
        timeText.text = gameTime.ToString();
    }

    void Start()
    {
        PlayChrono();
        StartGameMusic();
        gamemodeKat = true;
    }

    void Update()
    {
        TimeChrono();
    }

    void TimeChrono()
    {
        if(gameRunning)
        {
            timeLeft -= Time.deltaTime;
            UpdateChrono();
        }
    }

    void UpdateChrono()
    { 
        // The cast applies before the division, so timeLeft 125.7 gives 125 / 60 = 2 minutes and
        // (int)(125.7 % 60) = 5 seconds, shown as "2 : 05".
        int minutos = (int)timeLeft / 60;
        int segundos = (int)(timeLeft % 60);

        string segundosString;

        if (segundos < 10)
            segundosString = "0" + segundos.ToString();
        else
            segundosString = segundos.ToString();

        timeText.text = minutos.ToString() + " : " + segundosString;

        //Cuando se agota el tiempo
        if (timeLeft <= 0)
        {
            sceneManagement.Load("FinalMalo");
        }
    }

    public void PlayChrono()
    {
        gameRunning = true;
    }

    public void StopChrono()
    {
        gameRunning = false;
    }

    void StartGameMusic()
    {
    }

    public void ChangeGamemode()
    {
        Debug.Log("Cambia modo de juego");

        // gamemodeKat true means the marble objects are off; each call flips both objects and the
        // flag.
        if (gamemodeKat)
        {
            marbleCamera.SetActive(true);
            marble.SetActive(true);
            gamemodeKat = false;
        }
        else
        {
            Debug.Log("a?");
            marbleCamera.SetActive(false);
            marble.SetActive(false);
            gamemodeKat = true;
        }
    }
}
