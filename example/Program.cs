// Plays the engine's part: builds the scene that Unity would load, runs its frames and passes on
// the player's input, one command a line.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Game
{
	/// <summary>
	/// One frame's length in seconds. Build runs one frame, and Wait counts in frames of this size,
	/// so 0.25 s is 15 frames.
	/// </summary>
	private const float Frame = 1f / 60;
	/// <summary>
	/// Hash of the Slap trigger. Click looks for it in the arm Animator's set of triggers.
	/// </summary>
	private static readonly int _slapHash = Animator.StringToHash("Slap");

	public LevelControl level;
	public ChangeScene scene;
	public AmericanArm arm;
	public BackgroundScroller background;
	public SpriteStretch backdrop;
	public Diplomat[] diplomats = new Diplomat[3];

	/// <summary>
	/// Clears the engine's static lists first, so behaviours and coroutines of an earlier game stop
	/// running. It then builds the objects and ends with one frame, in which every active behaviour
	/// gets Start and Update.
	/// </summary>
	public static Game Build()
	{
		Engine.Clear();
		var game = new Game();
		var root = new GameObject("Root");
		game.arm = Child("Arm", root, typeof(Animator), typeof(AudioSource), typeof(AmericanArm)).GetComponent<AmericanArm>();
		game.arm.slapSounds = new[] { new AudioClip(), new AudioClip() };
		// Root stays at the origin, so this local position is also the world position that the
		// first test checks.
		game.arm.transform.position = new Vector3(0, -300, 0);

		// Inactive while it is set up, so that SortingLayerExposer wakes with its fields set.
		var layer = Child("Background", root, typeof(MeshRenderer), typeof(BackgroundScroller));
		layer.SetActive(false);
		game.background = layer.GetComponent<BackgroundScroller>();
		var sorting = layer.AddComponent<SortingLayerExposer>();
		sorting.SortingLayerName = "Background";
		sorting.SortingOrder = -1;
		for (int i = 0; i < 3; i++)
		{
			game.diplomats[i] = Child("Diplomat", layer, typeof(Diplomat)).GetComponent<Diplomat>();
			game.diplomats[i].transform.position = new Vector3(300 * (i - 1), 0, 0);
			// Diplomats 0 and 1 give good hits and diplomat 2 a bad one.
			game.diplomats[i].score = i < 2 ? 1 : -1;
		}
		// Wakes every behaviour under the layer that has not woken yet: the scroller, the sorting
		// exposer and the three diplomats.
		layer.SetActive(true);

		var backdrop = Child("Backdrop", root, typeof(SpriteRenderer), typeof(SpriteStretch));
		backdrop.GetComponent<SpriteRenderer>().sprite = new Sprite { bounds = new Bounds { size = new Vector3(20, 10, 0) } };
		game.backdrop = backdrop.GetComponent<SpriteStretch>();
		game.backdrop.stretchDirection = SpriteStretch.Stretch.Both;
		Child("Camera", root, typeof(Camera));

		var good = Label("Good", root);
		var bad = Label("Bad", root);
		var banner = Label("Level", root);
		Label("Level shadow", banner.gameObject);
		banner.gameObject.SetActive(false);
		var gameOver = Child("Game over", root, typeof(RectTransform));
		var nextLevel = Child("Next level", root, typeof(RectTransform));
		gameOver.SetActive(false);
		nextLevel.SetActive(false);

		// Root is active, so any Awake that LevelControl has runs here, before its labels and
		// panels are assigned below. Only Start, in the frame Build runs last, and later calls see
		// them.
		game.level = root.AddComponent<LevelControl>();
		(game.level.labelScoreGood, game.level.labelScoreBad, game.level.labelLevel) = (good, bad, banner);
		(game.level.panelGameOver, game.level.panelNextLevel) = (gameOver, nextLevel);
		root.AddComponent<ADControl>();
		game.scene = root.AddComponent<ChangeScene>();
		game.scene.SceneName = "Menu";
		Engine.RunFrame(Frame);
		return game;
	}

	private static GameObject Child(string name, GameObject parent, params Type[] components)
	{
		var child = new GameObject(name, components);
		child.transform.SetParent(parent.transform);
		return child;
	}

	private static Text Label(string name, GameObject parent) =>
		Child(name, parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>();

	// A click, then the slap as the arm's animation plays it: its event comes a quarter of a second in.
	public void Click(int diplomat)
	{
		// Diplomat passes DiplomatClicked up through the layer and root.
		diplomats[diplomat].SendMessage("OnMouseDown");
		// Remove gives true only if a Slap trigger was set since the last removal, so with no
		// trigger there is no wait and no slap.
		if (arm.GetComponent<Animator>().triggers.Remove(_slapHash))
		{
			Wait(.25f);
			arm.SendMessage("SlapMessage");
		}
	}

	public void Wait(float seconds)
	{
		// Rounds to whole frames: 3.1 s gives 186 frames, and a zero, negative or tiny time gives
		// none.
		for (int i = (int)Math.Round(seconds / Frame); i > 0; i--)
		{
			Engine.RunFrame(Frame);
		}
	}

	public string State()
	{
		return $"level {level.level} | good {level.labelScoreGood.text} | bad {level.labelScoreBad.text} | speed {F(level.speed)}"
			+ $" | banner {On(level.labelLevel.gameObject)} | next-level {On(level.panelNextLevel)} | game-over {On(level.panelGameOver)}"
			+ $" | background x {F(background.transform.localPosition.x)} | arm {V(arm.transform.position)}"
			+ $" | ads {Advertisement.shown} | scene asked {Application.levelAsked ?? "-"}";
	}

	private static string F(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

	private static string V(Vector3 v) => $"({F(v.x)}, {F(v.y)}, {F(v.z)})";

	private static string On(GameObject shown) => shown.activeSelf ? "on" : "off";

	public static void Main()
	{
		var game = Build();
		var renderer = game.background.GetComponent<MeshRenderer>();
		Console.WriteLine($"backdrop scale {V(game.backdrop.transform.localScale)} | background sorting {renderer.sortingLayerName} {renderer.sortingOrder}");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float x = 0;
			// One word is the command itself. Two words with a number give the first word plus N
			// and leave the number in x, so "wait 0.5" becomes "wait N" with x = 0.5. Anything
			// else becomes an empty command and gets the help text.
			var command = words.Length == 1 ? words[0]
				: words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) ? words[0] + " N" : "";
			switch (command)
			{
				case "start": game.level.StartGame(); break;
				// Only a whole number from 0 to 2 picks a diplomat; "click 1.5" or "click 3" gets
				// the help text.
				case "click N" when x % 1 == 0 && x >= 0 && x < game.diplomats.Length: game.Click((int)x); break;
				case "wait N": game.Wait(x); break;
				case "speed N": game.level.ChangeSpeed(x); break;
				case "times N": game.level.MultiplySpeed(x); break;
				case "pause": game.level.IsPaused(true); break;
				case "resume": game.level.IsPaused(false); break;
				case "next": game.level.BroadcastLevelChange(); break;
				case "restart": game.scene.RestartCurrentScene(); break;
				case "menu": game.scene.ChangeCurrentScene(); break;
				default: Console.WriteLine("commands: start, click N, wait S, speed X, times X, pause, resume, next, restart, menu"); continue;
			}
			Console.WriteLine(game.State());
		}
	}
}
