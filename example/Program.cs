// The host's part: builds in code the scene that the engine would load, runs its frames, and takes
// the player's touches and button presses as typed commands, one a line (see README.md).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
	public readonly GameObject player, shadow, menu;
	public readonly GameObject[] walls;
	public readonly Text score, best, overview;
	public readonly Button play, pause, restart;

	public Scene()
	{
		// Empties the static world, pending Invokes, time and touches first. Each new Scene (one
		// per test) would otherwise share Engine.objects with the last one, and Find or the frame
		// would still see its objects.
		Engine.Reset();
		new GameObject("Main Camera").AddComponent<Camera>();
		// These two mark y 5 and -5, the top and bottom edges of the camera's 10-unit-high view;
		// the camera stays at the origin.
		Make("topOfScreen", 0, 5);
		Make("bottomOfScreen", 0, -5);

		menu = new GameObject("GameOverMenu");
		overview = menu.AddComponent<Text>();
		menu.AddComponent<ScoreOverviewText>().text = overview;
		restart = menu.AddComponent<Button>();

		player = Make("Player", 0, 3.2F, 0.5F);
		var playerAnim = player.AddComponent<Animator>();
		player.AddComponent<Rigidbody2D>();
		shadow = new GameObject("PlayerShadow");
		var controller = player.AddComponent<PlayerController>();
		controller.GameOverMenu = menu;
		controller.PlayerShadow = shadow;
		shadow.AddComponent<PlayerShadowController>().player = player;
		restart.onClick.AddListener(controller.resetGameObjects);

		// Both walls start below the bottom edge at y -5, one on each side of centre and 6 units
		// apart in height.
		walls = new[] { Make("Wall", 1.2F, -6), Make("Wall", -1.2F, -12) };
		foreach (var wall in walls)
		{
			wall.tag = "Wall";
			wall.AddComponent<Rigidbody2D>();
			wall.AddComponent<WallController>();
		}

		var scoreObj = new GameObject("Score");
		score = scoreObj.AddComponent<Text>();
		scoreObj.AddComponent<scoreTextController>().scoreText = score;
		var bestObj = new GameObject("HighScore");
		best = bestObj.AddComponent<Text>();
		bestObj.AddComponent<highScoreTextController>().text = best;

		var playObj = new GameObject("PlayButton");
		play = playObj.AddComponent<Button>();
		var onPlay = playObj.AddComponent<onPlayButtonClick>();
		var pauseObj = new GameObject("PauseButton");
		pause = pauseObj.AddComponent<Button>();
		pauseObj.AddComponent<onPauseButtonClick>().PauseButton = pause;
		onPlay.PlayButton = play;
		onPlay.PlayerAnim = playerAnim;
		onPlay.TextAnim = new GameObject("Title").AddComponent<Animator>();
		onPlay.BtnAnim = playObj.AddComponent<Animator>();
		onPlay.ScoreAnim = scoreObj.AddComponent<Animator>();
		onPlay.PauseAnim = pauseObj.AddComponent<Animator>();
		onPlay.HighScoreAnim = bestObj.AddComponent<Animator>();

		// While hidden before the first frame, the menu's behaviours neither Start nor Update,
		// Find skips it, and restart.Press does nothing until something shows it.
		menu.SetActive(false);
		// This one frame sends Start to each behaviour on an active object before any command
		// arrives.
		Engine.Frame();
	}

	static GameObject Make(string name, float x, float y, float scale = 1)
	{
		var obj = new GameObject(name);
		obj.transform.position = new Vector3(x, y, 0);
		obj.transform.localScale = new Vector3(scale, scale, scale);
		return obj;
	}

	// Carries out one typed command, then runs one frame and tells the state.
	public string Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case "play": play.Press(); break;
			case "pause": pause.Press(); break;
			case "restart": restart.Press(); break;
			// The touch stays in Input.touches for every later frame until release or another
			// touch replaces it; through the camera's mapping, pixel (900, 500) is world (1.875,
			// -2.40).
			case "touch": Input.touches = new[] { new Touch { position = new Vector2(float.Parse(words[1]), float.Parse(words[2])) } }; break;
			case "release": Input.touches = new Touch[0]; break;
			case "wait":
				// The loop runs n - 1 frames and the frame after the switch runs the last, so wait
				// 60 runs 60 frames; a count of 0, 1 or a negative number runs just one.
				for (int i = 1; i < int.Parse(words[1]); i++)
					Engine.Frame();
				break;
			// An empty or unknown command runs no frame; an empty line gives null here.
			default: return "unknown command: " + line;
		}
		Engine.Frame();
		return State();
	}

	public string State() =>
		$"score {score.text} | {best.text.Replace("\n", "")} | player {player.transform.position} {player.transform.rotation}" +
		$" | shadow {shadow.transform.position} | walls " +
		string.Join(" ", walls.Select(w => $"{w.transform.position} width {w.transform.localScale.x:F2}")) +
		(menu.activeSelf ? " | " + overview.text?.Replace("\n", " / ") : "");
}

public static class Program
{
	public static void Main()
	{
		var scene = new Scene();
		Console.WriteLine(scene.State());
		string line;
		// Parse errors and missing arguments throw before the command changes any state, so such a
		// line is reported and the loop goes on.
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Console.WriteLine(scene.Command(line));
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("bad command: " + line);
			}
		}
	}
}
