/*
 * Scene singleton that sets up shared state at startup and gives access to game data and audio.
 * Start finds "UI Root", optionally wipes saved prefs, sets the map1 flag and shows the main menu.
 * Escape or Backspace calls AndroidInterface.Quit.
 */
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    /// <summary>
    /// Found in Start, before the main menu opens; every ShowXxx method parents its prefab here.
    /// </summary>
    public static GameObject UIRoot = null;

    /// <summary>
    /// Both world indices are 1-based: MainGame1UIManager reads WorldIndex and AdPopup reads
    /// TempWorldIndex.
    /// </summary>
    public static int WorldIndex = 1;
    public static int TempWorldIndex = 1;

    /// <summary>
    /// Animal count per world at index world-1; animal numbers run from 1 up to that count.
    /// </summary>
    public static int[] AnimalCountArray = { 14, 14, 9, 9, 10, 9, 7 };

    private GameData currentGameData = new GameData();

    public bool clearSave;

    AudioManager audioManager;

    void Start()
    {
        UIRoot = GameObject.Find("UI Root");

        if (clearSave)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("guide", 10);
        }

        // Set on every start, so map1 has its flag even right after clearSave wipes everything.
        PlayerPrefs.SetInt("map1", 1);

        audioManager = GetComponent<AudioManager>();

        MainMenuUIManager.ShowMainMenuUI();
    }

    public GameData GetGameData()
    {
        return currentGameData;
    }

    public AudioManager GetAudioManager()
    {
        return audioManager;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace))
        {
            AndroidInterface.Quit();
        }
    }
}
