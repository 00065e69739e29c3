using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part: loads the scenes, turns typed commands into clicks, key presses and
/// picks, runs frames and shows the screen as text.
/// </summary>
public class Host
{
	static readonly Rect Screen = new Rect(-500, -500, 1000, 1000);
	GameObject _hovered;
	bool _quit;

	public Host(bool android)
	{
		Engine.Reset();
		GlobalObjectsBehaviour.Singleton = null;
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Scenes.Register();
		SceneManager.LoadScene("MainGame");
		Frame();
	}

	public bool Ended
	{
		get { return _quit || Engine.QuitRequested; }
	}

	/// <summary>
	/// Carries out one command as a player's action, then runs a frame.
	/// </summary>
	public void Do(string command)
	{
		string[] words = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		Engine.Catch(delegate
		{
			switch (words.FirstOrDefault())
			{
				case "click":
					Square(words).SendMessage("OnMouseDown");
					break;
				case "hover":
					GameObject square = Square(words);
					if (_hovered != null && _hovered != square)
					{
						_hovered.SendMessage("OnMouseExit");
					}

					_hovered = square;
					break;
				case "leave":
					Square(words).SendMessage("OnMouseExit");
					_hovered = null;
					break;
				case "press":
					Press(words[1]);
					break;
				case "set":
					Set(words[1], words[2]);
					break;
				case "key":
					// A press lasts a few frames.
					Engine.HeldKeys.Add(Enum.Parse<KeyCode>(words[1]));
					for (int i = 0; i < 3; i++)
					{
						Frame();
					}

					Engine.HeldKeys.Clear();
					break;
				case "wait":
					System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
					while (watch.ElapsedMilliseconds < int.Parse(words[1]))
					{
						Frame();
						Thread.Sleep(20);
					}

					break;
				case "quit":
					_quit = true;
					break;
				default:
					Debug.Log("Commands: click R C, hover R C, leave R C, press NAME, set NAME VALUE, key Escape, wait MS, quit");
					break;
			}
		});
		Frame();
	}

	/// <summary>
	/// The scene's name, the board by colour, what is on screen, and what was logged since.
	/// </summary>
	public string Show()
	{
		StringBuilder screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
		GameObject[,] squares = Squares();
		for (int row = 0; squares != null && row < squares.GetLength(0); row++)
		{
			for (int col = 0; col < squares.GetLength(1); col++)
			{
				screen.Append(ColourName(Drawn(squares[row, col].GetComponent<SpriteRenderer>())).PadRight(7));
			}

			screen.Append('\n');
		}

		string buttons = string.Empty;
		foreach (GameObject obj in Engine.Objects.Where(o => OnScreen(o) && o.name != "Square(Clone)"))
		{
			Text text = obj.GetComponent<Text>();
			SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
			Slider slider = obj.GetComponent<Slider>();
			Dropdown dropdown = obj.GetComponent<Dropdown>();
			InputField input = obj.GetComponent<InputField>();
			if (text != null && text.text != string.Empty)
			{
				screen.Append(obj.name + ": \"" + text.text + "\" " + ColourName(text.color) + "\n");
			}
			else if (sprite != null && sprite.enabled)
			{
				screen.Append(obj.name + ": " + ColourName(Drawn(sprite)) + "\n");
			}
			else if (slider != null)
			{
				screen.Append(obj.name + ": " + slider.value.ToString(CultureInfo.InvariantCulture) + "\n");
			}
			else if (dropdown != null)
			{
				string option = dropdown.value < dropdown.options.Count ? dropdown.options[dropdown.value] : "?";
				screen.Append(obj.name + ": " + dropdown.value + " (" + option + "; options: "
					+ string.Join(", ", dropdown.options) + ")\n");
			}
			else if (input != null)
			{
				screen.Append(obj.name + ": \"" + input.text + "\"\n");
			}

			if (obj.GetComponent<Button>() != null)
			{
				buttons += " " + obj.name;
			}
		}

		screen.Append("Buttons:" + buttons + "\n");
		for (int i = 0; i < Engine.Log.Count; i++)
		{
			int repeats = 1;
			while (i + 1 < Engine.Log.Count && Engine.Log[i + 1] == Engine.Log[i])
			{
				repeats++;
				i++;
			}

			screen.Append("log: " + Engine.Log[i] + (repeats > 1 ? " (x" + repeats + ")" : string.Empty) + "\n");
		}

		Engine.Log.Clear();
		return screen.ToString();
	}

	void Frame()
	{
		Engine.RunFrame();
		// The mouse stays over the square it was moved to, so the square hears of it each frame.
		if (_hovered != null)
		{
			_hovered.SendMessage("OnMouseOver");
		}
	}

	/// <summary>
	/// The board's squares, [row, column], or null outside MainGame.
	/// </summary>
	static GameObject[,] Squares()
	{
		GameObject board = GameObject.Find("BoardObject");
		return board == null ? null : board.GetComponent<BoardBehaviour>().Squares;
	}

	static GameObject Square(string[] words)
	{
		return Squares()[int.Parse(words[1]), int.Parse(words[2])];
	}

	/// <summary>
	/// Finds an object a player can reach: none where the scripts have moved it off screen.
	/// </summary>
	static GameObject Reachable(string name)
	{
		GameObject obj = GameObject.Find(name);
		return obj != null && OnScreen(obj) ? obj : null;
	}

	static void Press(string name)
	{
		GameObject obj = Reachable(name);
		IPointerDownHandler handler = obj == null ? null : obj.GetComponent<IPointerDownHandler>();
		Button button = obj == null ? null : obj.GetComponent<Button>();
		if (handler != null)
		{
			handler.OnPointerDown(new PointerEventData());
		}

		if (button != null && button.enabled)
		{
			button.onClick.Invoke();
		}
	}

	static void Set(string name, string value)
	{
		GameObject obj = Reachable(name);
		if (obj == null)
		{
			return;
		}

		Slider slider = obj.GetComponent<Slider>();
		Dropdown dropdown = obj.GetComponent<Dropdown>();
		if (slider != null)
		{
			slider.value = float.Parse(value, CultureInfo.InvariantCulture);
		}
		else if (dropdown != null)
		{
			dropdown.value = int.Parse(value);
		}
		else
		{
			obj.GetComponent<InputField>().text = value;
		}
	}

	static bool OnScreen(GameObject obj)
	{
		Vector3 position = obj.transform.position;
		return position.x >= Screen.xMin && position.x <= Screen.xMax && position.y >= Screen.yMin
			&& position.y <= Screen.yMax;
	}

	/// <summary>
	/// The colour a sprite is drawn in: its tint times its material's colour.
	/// </summary>
	static Color Drawn(SpriteRenderer sprite)
	{
		Color tint = sprite.color;
		Color material = sprite.material.color;
		return new Color(tint.r * material.r, tint.g * material.g, tint.b * material.b, tint.a * material.a);
	}

	/// <summary>
	/// The colour's name from the game's table, lower case when translucent, "." when it has none.
	/// </summary>
	static string ColourName(Color colour)
	{
		byte[] bytes = { ToByte(colour.r), ToByte(colour.g), ToByte(colour.b) };
		string name;
		if (!GlobalFunctions.ByteColourToString.TryGetValue(bytes, out name))
		{
			return ".";
		}

		return colour.a < 1 ? name.ToLowerInvariant() : name;
	}

	static byte ToByte(float value)
	{
		return (byte)Math.Round(Math.Clamp(value, 0, 1) * 255);
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		Host host = new Host(args.Contains("--android"));
		Console.Write(host.Show());
		string line;
		while (!host.Ended && (line = Console.ReadLine()) != null)
		{
			host.Do(line);
			Console.Write("> " + line + "\n" + host.Show());
		}
	}
}
