/*
 * Keeps one object alive across scenes that owns the current game settings, board and rules. The
 * first instance loads the options from a settings file, seeding that file from the bundled
 * defaults if needed, and builds a GameBoard and GameRules from them. Any later instance destroys
 * itself. When the Menu scene loads, it copies the options into the menu's widgets, and whenever a
 * scene is unloaded it writes the options back to the same file. On Android it also maps the back
 * key to scene changes or quitting.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Events;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using GameBackend2D;
using CramGame_Domineering;
using static GameBackend2D.Colours;

public class GlobalObjectsBehaviour : MonoBehaviour
{
    public GameBoard GameBoard;
    public GameRules GameRules;
    public CramOptions GameOptions;

    /// <summary>
    /// Set by the first instance to run Awake, and used to tell later copies apart from it.
    /// </summary>
    public static GlobalObjectsBehaviour Singleton = null;
    private void Awake()
    {
        // The first instance is kept across scene loads and builds its options, board and rules at
        // once. A later copy is destroyed so that only one set exists.
        if (Singleton == null)
        {
            DontDestroyOnLoad(gameObject);
            Singleton = this;

            LoadSettings();
            ApplySettings();            
        }
        else if (Singleton != null)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        Advertisement.Initialize("YOUR_GAME_ID");
    }

    void OnEnable()
    {
        Debug.Log("OnEnable called");
        // Unity calls OnEnable right after Awake on the same object, so by now the first instance
        // has already set Singleton.
        if (Singleton != this)
            return; // a duplicate destroys itself in Awake and has no options to handle scene events with
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded; // evoked when sceneloaded
        UnityEngine.SceneManagement.SceneManager.sceneUnloaded += OnSceneUnloaded;
    }

    private void defaultOptions()
    {
        GameOptions = new CramOptions();
        GameOptions.Rows = 6;
        GameOptions.Columns = 6;
        GameOptions.AddPlayer(new Player(0, "Player", PINK, true));
        GameOptions.AddPlayer(new Player(1, "CPU", PURPLE, false));
        GameOptions.setHumanAI(false, 1, MinMax<Ply, GameRules>.NORMAL);
        GameOptions.IsMissere = false;
        GameOptions.SetPlayerAvailableMoves(CramOptions.BOTH, 0); // set default: player 1 can play both ways
        GameOptions.SetPlayerAvailableMoves(CramOptions.BOTH, 1); // set default: player 2 can play both ways
        GameOptions.DoSwitchPlayerWhoMovesFirst = true; // default for cram: switch players
        GameOptions.PlayerToMoveFirst = 0; // default: first player to move is player 1

        GameBoard = new GameBoard(GameOptions.Rows, GameOptions.Columns);
        GameRules = new GameRules(GameBoard);
        GameRules.IsMissere = GameOptions.IsMissere;
        GameRules.SetPlayer(0, GameOptions.GetPlayer(0));
        GameRules.SetPlayer(1, GameOptions.GetPlayer(1));
        GameRules.SetPlayerMoveType(GameRules.HORIZONTAL, 0, GameOptions.IsMoveAllowed(CramOptions.HORIZONTAL, 0));
        GameRules.SetPlayerMoveType(GameRules.VERTICAL, 0, GameOptions.IsMoveAllowed(CramOptions.VERTICAL, 0));
        GameRules.SetPlayerMoveType(GameRules.HORIZONTAL, 1, GameOptions.IsMoveAllowed(CramOptions.HORIZONTAL, 1));
        GameRules.SetPlayerMoveType(GameRules.VERTICAL, 1, GameOptions.IsMoveAllowed(CramOptions.VERTICAL, 1));
        GameRules.SetFirstPlayerToMove(GameOptions.PlayerToMoveFirst);
    }

    void OnSceneUnloaded(UnityEngine.SceneManagement.Scene current)
    {
        Debug.Log("OnSceneUnLoaded called");
        // The current options are written to disk each time a scene is left.
        SaveGameOptions();
    }

    void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        if (scene.name == "Menu")
        {
            Debug.Log("OnSceneLoaded called");
            // Pushes the stored options into the Menu widgets, which are found by GameObject name,
            // so these names must match the scene's objects.
            Slider slider_col = GameObject.Find("SliderColumns").GetComponent<Slider>();
            Slider slider_rows = GameObject.Find("SliderRows").GetComponent<Slider>();
            slider_col.value = GameOptions.Columns;
            slider_rows.value = GameOptions.Rows;

            var nameInput1 = GameObject.Find("InputP1Name").GetComponent<InputField>();
            Player thePlayer = GameOptions.GetPlayer(0);
            nameInput1.text = thePlayer.Name;

            var nameInput2 = GameObject.Find("InputP2Name").GetComponent<InputField>();
            Player theOtherPlayer = GameOptions.GetPlayer(1);
            nameInput2.text = theOtherPlayer.Name;

            int colorCode, colorCode2;
            // TryGetValue leaves the code at 0 when a colour is not in the table, so an unknown
            // colour shows as dropdown entry 0.
            GlobalFunctions.ByteColourToOption.TryGetValue(GameOptions.GetPlayer(0).Colour, out colorCode);
            GlobalFunctions.ByteColourToOption.TryGetValue(GameOptions.GetPlayer(1).Colour, out colorCode2);

            GameObject.Find("DropdownP1Colour").GetComponent<Dropdown>().value = colorCode;
            GameObject.Find("DropdownP2Colour").GetComponent<Dropdown>().value = colorCode2;

            GameObject.Find("DropDownP1Diff").GetComponent<Dropdown>().value = calculateDiffOption(0, GameOptions);
            GameObject.Find("DropDownP2Diff").GetComponent<Dropdown>().value = calculateDiffOption(1, GameOptions);

            // Orientation dropdown values are the CramOptions codes directly: BOTH 0, HORIZONTAL
            // 1, VERTICAL 2.
            GameObject.Find("P1MovesDropDown").GetComponent<Dropdown>().value = GameOptions.GetPlayerAvailableMoves(0);
            GameObject.Find("P2MovesDropDown").GetComponent<Dropdown>().value = GameOptions.GetPlayerAvailableMoves(1);

            // The misère and switch-first-player dropdowns use 0 for off and 1 for on.
            int missereOption = 0;
            if (GameOptions.IsMissere)
            {
                missereOption = 1;
            }
            int switchPlayerOption = 0;
            if (GameOptions.DoSwitchPlayerWhoMovesFirst)
            {
                switchPlayerOption = 1;
            }
            GameObject.Find("MissereDropDown").GetComponent<Dropdown>().value = missereOption;
            GameObject.Find("SwitchFirstPlayerDropDown").GetComponent<Dropdown>().value = switchPlayerOption;
		}
        else if (scene.name == "MainGame")
        {
            // Records in PlayerPrefs that the main game scene has been opened at least once.
            int has_played = PlayerPrefs.GetInt("HasPlayed", 0);
            if( has_played == 0 )
            {
                PlayerPrefs.SetInt("HasPlayed", 1);
            }
        }
    }
    private void showGDPRprompt()
    {
    }
    private void LoadSettings()
    {
        // Init the file if it doesn't exist
        string sourcePath = Application.dataPath + "/StreamingAssets/defaultSettings.dat";
        // On Android the bundled defaults sit inside the app package, where File cannot read them.
        // So they are fetched with WWW, the loop waits until the read completes, and the bytes are
        // written out.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!File.Exists(Application.persistentDataPath + "/settings.dat"))
            {
                string from = Path.Combine(Application.streamingAssetsPath, "defaultSettings.dat");
                WWW reader = new WWW(from);
                while (!reader.isDone) { }
                File.WriteAllBytes(Application.persistentDataPath + "/settings.dat", reader.bytes);
            }
        }
         else
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer) // iOS
            {
                // On iOS the bundled files are under /Raw in the data path; other platforms use
                // StreamingAssets in the data path.
                sourcePath = Application.dataPath + "/Raw/defaultSettings.dat";
            }
            GlobalFunctions.CopyFileIfNonexistent(sourcePath, Application.persistentDataPath + "/settings.dat");
        }


        // now load settings
        if (File.Exists(Application.persistentDataPath + "/settings.dat"))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (FileStream fs = File.Open(Application.persistentDataPath + "/settings.dat", FileMode.Open))
            {
                // The whole CramOptions object, including misère and per-player orientations, is
                // restored with BinaryFormatter from the file that SaveGameOptions writes.
                GameOptions = (CramOptions)formatter.Deserialize(fs);
            }
        }
        else
        {
            // Reached only if seeding the defaults did not produce the file.
            throw new System.Exception("Unable to create settings file");
        }
    }

    private void ApplySettings()
    {
        if (GameOptions == null)
            throw new System.Exception("Error Applying Settings with null Game Options");
        // Builds new board and rules objects sized from the options rather than updating the
        // existing ones.
        GameBoard = new GameBoard(GameOptions.Rows, GameOptions.Columns);
        GameRules = new GameRules(GameBoard);
        GameRules.IsMissere = GameOptions.IsMissere;
        GameRules.SetPlayer(0, GameOptions.GetPlayer(0));
        GameRules.SetPlayer(1, GameOptions.GetPlayer(1));
        // IsMoveAllowed converts each player's CramOptions code into the two GameRules flags: BOTH
        // enables both, and HORIZONTAL or VERTICAL enables only that one. It throws if a player
        // index is outside the options' bounds.
        GameRules.SetPlayerMoveType(GameRules.HORIZONTAL, 0, GameOptions.IsMoveAllowed(CramOptions.HORIZONTAL, 0));
        GameRules.SetPlayerMoveType(GameRules.VERTICAL, 0, GameOptions.IsMoveAllowed(CramOptions.VERTICAL, 0));
        GameRules.SetPlayerMoveType(GameRules.HORIZONTAL, 1, GameOptions.IsMoveAllowed(CramOptions.HORIZONTAL, 1));
        GameRules.SetPlayerMoveType(GameRules.VERTICAL, 1, GameOptions.IsMoveAllowed(CramOptions.VERTICAL, 1));
        // If the stored first player is out of range, SetFirstPlayerToMove returns false and the
        // current player stays 0 from the constructor.
        GameRules.SetFirstPlayerToMove(GameOptions.PlayerToMoveFirst);
    }

    /// <summary>
    /// Maps a player to a difficulty dropdown index: 0 for a human, otherwise the AI difficulty
    /// plus 1, so difficulty 2 becomes entry 3.
    /// </summary>
    public static int calculateDiffOption(int pindex, CramOptions gameOptions)
    {
        int option;
        if (gameOptions.GetPlayer(pindex).IsHuman)
        { // human
            option = 0;
        }
        else
        {
            int dif = gameOptions.getAiDif(pindex);
            option = dif + 1;
        }
        return option;
    }

    private void SaveGameOptions()
    {
        BinaryFormatter formatter = new BinaryFormatter();
        // Writes to the same path that LoadSettings reads, so the next start loads these options.
        using (FileStream fileStream = File.Open(Application.persistentDataPath + "/settings.dat", FileMode.OpenOrCreate))
        {
            formatter.Serialize(fileStream, GameOptions);
        }
    }

    void Update()
    { // Back button
        // The back key arrives as Escape on Android. From Menu or HowToPlay it returns to
        // MainGame, and from MainGame it quits.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                var scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
                if (scene.name == "Menu")
                {
                    UnityEngine.SceneManagement.SceneManager.LoadScene("MainGame");
                }
                else if (scene.name == "MainGame")
                {
                    Application.Quit();
                }
                else if (scene.name == "HowToPlay")
                {
                    UnityEngine.SceneManagement.SceneManager.LoadScene("MainGame");
                }
            }
        }
    }


}
