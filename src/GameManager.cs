/*
 * Runs one play of the Game scene. One frame after start it sets the player active and turns on
 * obstacle generation. CollectItem counts the score and Add_Money adds to the saved money. Lose
 * stops generation and opens the lose window, and OnBtnMenu goes back to scene 0.
 */
using System.Collections;
using BraroLia;
using BraroLia.Localization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The Game scene's controller: starts the run, counts coins into money and score, and ends the
/// run with the lose window.
/// </summary>
public class GameManager : MonoBehaviour
{
    static GameManager instance;
    /// <summary>
    /// Found on first use and cached; it stays null while the scene has no GameManager.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameManager>();
            }
            return instance;
        }
    }

    public int controlType;
    public bool windowsActive;

    public PlayerController player;
    public ObstacleManager obstacleManager;
    public GameObject loseWindow;
    public Text scoreText;
    public AudioSource[] sounds;

    private int score;

    void Awake()
    {
        // The saved choice of controls, or 0 when it was never set.
        controlType = PlayerPrefs.GetInt("controlType", 0);
    }

    IEnumerator Start()
    {
        // PlayerController.Start sets isActive to false, so the run starts a frame later.
        yield return null;
        player.isActive = true;
        obstacleManager.IsGenerateObstacle = true;
    }

    public void Add_Money(int amount)
    {
        // Reads, adds, saves, then sends UPDATE_GUI so the counters redraw; 40 saved plus 1 saves
        // 41.
        LANRIDORVariables.Instance.SaveVariable("%MONEY%", LANRIDORVariables.Instance.GetVariable("%MONEY%") + amount);
        LANRIDOREventManager.TriggerEvent(LANRIDOREvent.UPDATE_GUI);
    }

    public void CollectItem()
    {
        score++;
        scoreText.text = score.ToString();
    }

    public void Lose()
    {
        obstacleManager.IsGenerateObstacle = false;
        loseWindow.SetActive(true);
        windowsActive = true;
    }

    public void SoundStop(string name)
    {
        foreach (AudioSource sound in sounds)
        {
            // Stops every source with that name, e.g. "Music".
            if (sound.name == name)
                sound.Stop();
        }
    }

    public void OnBtnMenu()
    {
        SceneManager.LoadScene(0);
    }
}
