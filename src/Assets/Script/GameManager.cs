/*
 * Runs the game's pause-and-play cycle. Play starts with time frozen, the player and spawner
 * disabled, and the main menu shown, until StartGame unfreezes time and enables them. Each frame
 * it ends the game if the player leaves the camera's horizontal edges, keeps one background track,
 * and counts seconds as score. GameOver freezes time again, and RestartGame reloads scene 0.
 */
using Unity.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class GameManager : MonoBehaviour
{
    //COmenzamos a darle valor a TODO
    [SerializeField] private Player player;
    [SerializeField] private Spawner spawner;
    [SerializeField] private Camera mainCamera;
    [SerializeField] private GameObject[] backgroundTrack;
    [SerializeField] private float scoreTimer;
    [SerializeField] private TMP_Text scoreTXT;
    [SerializeField] private GameObject MainMenuPanel;
    [SerializeField] private GameObject GameOverPanel;
    //Valores de la camara
    private Vector3 cameraLeftSide;
    private Vector3 cameraRightSide;

    private void Start()
    {
        // With timeScale at 0, deltaTime is 0, so ScoreCounter adds nothing while the menu is up.
        Time.timeScale = 0;

        player = FindObjectOfType<Player>();
        spawner = FindObjectOfType<Spawner>();
        mainCamera = FindObjectOfType<Camera>();

        player.enabled = false;
        spawner.enabled = false;

        scoreTimer = 0;

        backgroundTrack = GameObject.FindGameObjectsWithTag("backgroundTrack");

        //Ternemos el valor de la camara
        cameraLeftSide = mainCamera.ScreenToWorldPoint(new Vector3(0, 0, 0));
        // Screen x values of 0 and pixelWidth map to the world x of the view's left and right
        // edges. They are computed only once here, so later camera moves are not reflected.
        cameraRightSide = mainCamera.ScreenToWorldPoint(new Vector3(mainCamera.pixelWidth, 0, 0));

        MainMenuPanel.SetActive(true);
        GameOverPanel.SetActive(false);
    }

    private void Update()
    {
        if (player.transform.position.x < cameraLeftSide.x || player.transform.position.x > cameraRightSide.x)
        {
            GameOver();
        }

        // When more than one tagged track is found, the object at index 1 is destroyed and the
        // array is cut to one entry. Later frames then skip this block.
        if(backgroundTrack.Length > 1)
        {
            Destroy(backgroundTrack[1].gameObject);
            System.Array.Resize(ref backgroundTrack, 1);
        }
        ScoreCounter();  
    }

    public void StartGame()
    {
        Time.timeScale = 1;
        MainMenuPanel.SetActive(false);
        GameOverPanel.SetActive(false);
        AudioSource audioSource;
        audioSource = backgroundTrack[0].GetComponent<AudioSource>();
        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        } 
        player.enabled = true;
        spawner.enabled = true;
    }
    public void GameOver()
    {
        Time.timeScale = 0;
        GameOverPanel.SetActive(true);
    }
    public void RestartGame()
    {
        SceneManager.LoadScene(0);
    }
    void ScoreCounter()
    {
        scoreTimer += Time.deltaTime;
        // The cast truncates, so a scoreTimer of 3.9 shows "SCORE 3".
        int seconds = (int)scoreTimer;
        scoreTXT.text = "SCORE " + seconds.ToString();
    }

    void Awake()
    {   
        //Para que el sonido de background no se duplique 
        DontDestroyOnLoad(backgroundTrack[0]);
    }
}
