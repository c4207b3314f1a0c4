using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    // at first, sets to false
    public static bool GameIsPaused = false;

    // where it will store the pauseUI (on Hierarchy)
    public GameObject pauseUI;

    /// <summary>
    /// Kept across scenes so the pause menu and its state carry between levels.
    /// </summary>
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // whenever we press a key (escape), it will call the pause event
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape switches between paused and resumed.
            if(GameIsPaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }

    /// <summary>
    /// Only hides the UI and clears the flag; time scale is not changed here, so the game itself
    /// keeps running.
    /// </summary>
    public void Resume()
    {
        // disable the UI
        pauseUI.SetActive(false);
        // set the bool to false (continue)
        GameIsPaused = false;
    }
    public void Pause()
    {
        // enable the UI 
        pauseUI.SetActive(true);
        // set the bool to true
        GameIsPaused = true;
    }
    public void Quit()
    {
        Application.Quit();
    }
}
