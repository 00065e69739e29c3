/*
 * Builds the objects of each scene the game loads, registering one builder per scene name so
 * SceneManager runs it when a load comes due. Each builder places named objects through At and
 * then adds components to them. Adding a MonoBehaviour runs its Awake and OnEnable at once, so the
 * order of the calls decides what each script can find by name or among its children at that
 * moment. Click handlers come from Script, which attaches a behaviour to the button just built and
 * passes one of its methods to onClick.
 */
using System.Collections.Generic;
using System.Linq;
using GameBackend2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The three scenes as the engine would load them: the objects that the scripts look up or that
/// carry a script, by the names the scripts use, with the fields and button wiring the inspector
/// would set.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// The host loads MainGame right after Register, and LoadPending looks the builder up by
		// name, so every scene must be registered before its first load.
		SceneManager.AddScene("MainGame", MainGame);
		SceneManager.AddScene("Menu", Menu);
		SceneManager.AddScene("HowToPlay", HowToPlay);
	}

	static void MainGame()
	{
		At("GlobalObjects", 0, 0).AddComponent<GlobalObjectsBehaviour>();
		GameObject canvas = At("Canvas", 0, 0);
		canvas.AddComponent<Canvas>();
		// The canvas rect matches the host's Screen, -500 to 500 on each axis, the area that Show
		// and Reachable treat as visible.
		canvas.AddComponent<RectTransform>().rect = new Rect(-500, -500, 1000, 1000);
		// The template the board copies, blank (its material starts white), kept where no player sees it.
		GameObject square = At("Square", 0, -2000);
		square.AddComponent<SpriteRenderer>();
		square.AddComponent<SquareBehavior>();
		At("BoardObject", 0, 0).AddComponent<BoardBehaviour>();

		Button("ButtonHorizontalMoveSelection", -400, -400).gameObject.AddComponent<CanvasHorizontalSelectionBehaviour>();
		Button("ButtonVerticalMoveSelection", -200, -400).gameObject.AddComponent<CanvasHorizontalSelectionBehaviour>();
		string[] helpers = { "SquareHelper", "SquareHelper1", "SquareHelper2", "SquareHelper3" };
		for (int i = 0; i < helpers.Length; i++)
		{
			// The helpers sit 50 apart along the bottom edge, at x = -450, -400, -350 and -300.
			At(helpers[i], -450 + 50 * i, -450).AddComponent<SpriteRenderer>();
		}

		GameObject selectMove = At("TextSelectMove", -300, -350);
		selectMove.AddComponent<Text>();
		for (int i = 0; i < 2; i++)
		{
			// Each arrow is placed with no parent, then parented with worldPositionStays false, so
			// its offset is kept as a local one: Arrow1 ends at (-300 + 50, -350 - 20) = (-250,
			// -370) in world space.
			GameObject arrow = At("Arrow" + i, 50 * i, -20);
			arrow.AddComponent<SpriteRenderer>().enabled = false;
			arrow.transform.SetParent(selectMove.transform, false);
		}

		// This is added after both arrows are parented, so any Awake or OnEnable it has already
		// finds them as children.
		selectMove.AddComponent<TextSelectMoveBehaviour>();
		GameObject chooseText = At("SelectMoveText", -300, -300);
		chooseText.AddComponent<Text>().text = "Select a direction";
		chooseText.AddComponent<SelectMoveTextBehavior>();
		At("NotAllowedMoveText", 0, -350).AddComponent<Text>().gameObject.AddComponent<NotAllowedMoveTextBehavior>();
		At("TurnText", 0, 450).AddComponent<Text>().gameObject.AddComponent<TurnWinnerTextBehaviour>();
		GameObject winner = At("WinnerMessage", 0, 400);
		// WinnerText takes the same route as the arrows and ends at (0, 400), inside the visible
		// area.
		At("WinnerText", 0, 0).AddComponent<Text>().transform.SetParent(winner.transform, false);
		winner.AddComponent<WinnnerMessageBehavior>();
		Button("ButtonUndo", 0, -450).gameObject.AddComponent<UndoButtonBehaviour>();
		Dropdown("MoveSelectionDropdown", 300, -350).gameObject.AddComponent<MoveSelectionBehavior>();
		// Button(...) is evaluated before the argument, so Script's Find reaches this new button,
		// and the listener is a method of the script just added to it.
		Button("ButtonNewGame", 100, -450).onClick.AddListener(Script<ResetMainGameButton>("ButtonNewGame").ResetGame);
		Button("ButtonMenu", 200, -450).onClick.AddListener(Script<MenuStart>("ButtonMenu").LoadMenu);
		Button("ButtonHowToPlay", 300, -450).onClick.AddListener(Script<HowToPlayButtonBehavior>("ButtonHowToPlay").LoadHowToPlay);
		Button("ButtonExit", 400, -450).onClick.AddListener(Script<ExitButtonBehaviour>("ButtonExit").ExitGame);
	}

	static void Menu()
	{
		foreach (string dimension in new[] { "Rows", "Columns" })
		{
			Slider slider = At("Slider" + dimension, -300, dimension == "Rows" ? 400 : 350).AddComponent<Slider>();
			slider.gameObject.AddComponent<OnSliderChange>().mainSlider = slider;
			GameObject label = At("Text" + dimension, -150, slider.transform.position.y);
			label.AddComponent<Text>();
			TextBehaviour mirror = label.AddComponent<TextBehaviour>();
			// Each pass captures its own slider and label, so the Rows label follows only the Rows
			// slider; the listener runs only when the value really changes.
			slider.onValueChanged.AddListener(delegate { mirror.SetSliderValue(slider); });
		}

		// The colour options follow OptionToByteColour's keys in ascending order, each shown by
		// its name, so an option's index is its key's rank.
		string[] colours = GlobalFunctions.OptionToByteColour.OrderBy(o => o.Key)
			.Select(o => GlobalFunctions.ByteColourToString[o.Value]).ToArray();
		// Index 0 is a person, and index k names difficulty k - 1.
		string[] types = new[] { "PERSON" }.Concat(MinMax<CramGame_Domineering.Ply, CramGame_Domineering.GameRules>
			.DIFFICULTY_LEVELS_STRINGS.Select(d => "COMPUTER " + d)).ToArray();
		for (int p = 0; p < 2; p++)
		{
			// Player 1's controls sit at y = 250 and player 2's at y = 100.
			float y = 250 - 150 * p;
			InputField input = At("InputP" + (p + 1) + "Name", -300, y).AddComponent<InputField>();
			input.gameObject.AddComponent<OnPlayerNameChange>().inputField = input;
			Dropdown colour = Dropdown("DropdownP" + (p + 1) + "Colour", -100, y, colours);
			colour.gameObject.AddComponent<OnColourChange>().dropDown = colour;
			Dropdown type = Dropdown("DropDownP" + (p + 1) + "Diff", 100, y, types);
			type.gameObject.AddComponent<OnDifficultyChanged>().dropDown = type;
			Dropdown moves = Dropdown("P" + (p + 1) + "MovesDropDown", 300, y, "BOTH", "HORIZONTAL", "VERTICAL");
			OnAvailableMovesChange onMoves = moves.gameObject.AddComponent<OnAvailableMovesChange>();
			onMoves.dropDown = moves;
			// pIndex counts from 0, while the object names count from 1.
			onMoves.pIndex = p;
		}

		Dropdown missere = Dropdown("MissereDropDown", -300, -100, "NORMAL PLAY", "MISERE");
		missere.gameObject.AddComponent<OnMissereChanged>().dropDown = missere;
		Dropdown switchFirst = Dropdown("SwitchFirstPlayerDropDown", 0, -100, "KEEP FIRST PLAYER", "SWITCH FIRST PLAYER");
		switchFirst.gameObject.AddComponent<OnSwitchFirstPlayerDropDownChanged>().dropDown = switchFirst;
		Button("CramPreset", -300, -250).gameObject.AddComponent<GamePresets>();
		Button("DomineeringPreset", -100, -250).gameObject.AddComponent<GamePresets>();
		Button("ButtonBack", 0, -450).onClick.AddListener(Script<BackToGame>("ButtonBack").ReturnToGame);
		Button("ButtonPrivacyPolicy", 300, -450).gameObject.AddComponent<PrivacyPolicyButtonBehavior>();
	}

	static void HowToPlay()
	{
		Button("ButtonBack", 0, -450).onClick.AddListener(Script<BackButtonHowToPlayBehavior>("ButtonBack").ReturnToGame);
	}

	static GameObject At(string name, float x, float y)
	{
		GameObject obj = new GameObject(name);
		obj.transform.position = new Vector3(x, y);
		return obj;
	}

	static Button Button(string name, float x, float y)
	{
		return At(name, x, y).AddComponent<Button>();
	}

	/// <summary>
	/// Adding options leaves value at 0 and fires no event.
	/// </summary>
	static Dropdown Dropdown(string name, float x, float y, params string[] options)
	{
		Dropdown dropdown = At(name, x, y).AddComponent<Dropdown>();
		dropdown.AddOptions(new List<string>(options));
		return dropdown;
	}

	/// <summary>
	/// Find returns the first object with that name; if there is none, AddComponent is called on
	/// null and throws.
	/// </summary>
	static T Script<T>(string name) where T : MonoBehaviour, new()
	{
		return GameObject.Find(name).AddComponent<T>();
	}
}
