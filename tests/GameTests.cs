/*
 * Drives the game's scripts through the Scene host, by typed commands and by setting GlobalVars
 * and PlayerPrefs directly, then checks positions, rotations, animator states, labels and the
 * prefs file. Each test gets its own instance, so the constructor zeroes the score and stored best
 * before a new Scene resets the engine's world and runs its first frame. Screen pixels map to
 * world units through the stub camera, at 10 units over 1920 pixels, centred on pixel (540, 960).
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share static state (GlobalVars, Time, PlayerPrefs), so they stay in one class, each
// starting from a fresh scene and state.
public class GameTests
{
	readonly Scene scene;

	public GameTests()
	{
		GlobalVars.score = 0;
		PlayerPrefs.SetInt("High Score", 0);
		scene = new Scene();
	}

	/// <summary>
	/// This is position (0, 3.2, 0) from Make and the identity rotation, as the stub's ToString
	/// prints them.
	/// </summary>
	const string StartPose = "(0.00, 3.20, 0.00) (0.00, 0.00, 0.00, 1.00)";

	static Vector3 Position(GameObject obj) => obj.transform.position;

	string Pose() => $"{Position(scene.player)} {scene.player.transform.rotation}";

	[Fact]
	public void ABestScoreIsSavedAndALowerOneIsNot()
	{
		PlayerPrefs.SetInt("High Score", 5);
		GlobalVars.score = 7;
		GlobalVars.checkForNewHighScore();
		Assert.Equal(7, GlobalVars.loadHighScore());
		GlobalVars.score = 3;
		GlobalVars.checkForNewHighScore();
		Assert.Equal(7, GlobalVars.loadHighScore());
	}

	[Fact]
	public void PlayStartsTheWallsAndSlidesThenFreesThePlayer()
	{
		var y = Position(scene.walls[0]).y;
		scene.Command("play");
		Assert.True(Position(scene.walls[0]).y > y);
		string[] objects = { "Title", "PlayButton", "Player", "Score", "PauseButton", "HighScore" };
		string[] states = { "TextSlide", "ButtonSlideAnimation", "PlayerSlideInPlace", "ScoreSlideIn", "PauseButtonSlideIn", "HighScoreTextSlide" };
		Assert.Equal(states, objects.Select(o => GameObject.Find(o).GetComponent<Animator>().state));
		var anim = scene.player.GetComponent<Animator>();
		scene.Command("wait 60");
		Assert.True(anim.enabled);
		scene.Command("wait 5");
		Assert.False(anim.enabled);
	}

	[Fact]
	public void OnlyATouchBelowTheRowSteersAndOnlyWhilePlaying()
	{
		scene.Command("touch 900 500");
		scene.Command("touch 540 1800");
		scene.Command("play");
		Assert.Equal(StartPose, Pose());
		// Pixel (900, 500) is world x 1.875; after one frame the player is only part way there and
		// keeps y 3.2.
		scene.Command("touch 900 500");
		Assert.InRange(Position(scene.player).x, 0.1, 1);
		Assert.Equal(3.2F, Position(scene.player).y);
		// From score 18 the player snaps to the touch, then faces straight down to it.
		GlobalVars.score = 30;
		scene.Command("wait 1");
		Assert.Equal(1.875, Position(scene.player).x, 3);
		scene.Command("wait 9");
		Assert.Equal("(0.71, 0.00, 0.00, 0.71)", scene.player.transform.rotation.ToString());
	}

	[Fact]
	public void WallsRiseWhilePlayingAndComeBackOnTheirOwnSideScoring()
	{
		scene.Command("wait 10");
		Assert.Equal(-6, Position(scene.walls[0]).y);
		var body = scene.walls[0].GetComponent<Rigidbody2D>();
		scene.Command("play");
		var slow = body.velocity.y;
		GlobalVars.score = 10;
		scene.Command("wait 1");
		Assert.True(body.velocity.y > slow);
		GlobalVars.score = 0;
		foreach (var wall in scene.walls)
			wall.transform.position = new Vector3(Position(wall).x, 4.99F, 0);
		scene.Command("wait 2");
		Assert.Equal(2, GlobalVars.score);
		Assert.InRange(Position(scene.walls[0]).x, 0.75, 1.8);
		Assert.InRange(Position(scene.walls[1]).x, -1.8, -0.75);
		Assert.All(scene.walls, w => Assert.InRange(Position(w).y, -7, -6.9));
		Assert.All(scene.walls, w => Assert.NotEqual(1, w.transform.localScale.x));
	}

	void Crash()
	{
		scene.Command("play");
		// Player scale 0.5 and wall scale 1 overlap once their centres differ by less than 0.75 on
		// each axis; here x matches and y differs by 0.7, so the boxes already overlap as the wait
		// begins.
		scene.walls[0].transform.position = new Vector3(Position(scene.player).x, 2.5F, 0);
		scene.Command("wait 2");
	}

	[Fact]
	public void AWallReachingThePlayerEndsTheRoundAndSavesTheBest()
	{
		PlayerPrefs.SetInt("High Score", 2);
		GlobalVars.score = 4;
		Crash();
		Assert.False(GlobalVars.isPlaying);
		Assert.True(scene.menu.activeSelf);
		Assert.Equal("High Score: 4\nThis round: 4", scene.overview.text);
		// Setting a pref alone never writes the file; only Save does, so this passes only if the
		// round's end saved.
		Assert.Contains("High Score\t4", File.ReadAllText("PlayerPrefs.txt"));
	}

	[Fact]
	public void RestartPutsEverythingBackAndPlaysOn()
	{
		scene.Command("touch 900 500");
		GlobalVars.score = 3;
		Crash();
		// A touch stays held across frames, so the one from the start is released before restart's
		// frame runs.
		scene.Command("release");
		scene.Command("restart");
		// One decimal allows for the frame that Command runs after the press.
		Assert.Equal(-6, Position(scene.walls[0]).y, 1);
		Assert.Equal(-12, Position(scene.walls[1]).y, 1);
		Assert.Equal(StartPose, Pose());
		Assert.Equal("0", scene.score.text);
		Assert.False(scene.menu.activeSelf);
		Assert.True(GlobalVars.isPlaying);
	}

	[Fact]
	public void PauseFreezesPlayAndTimeUntilPressedAgain()
	{
		scene.Command("play");
		scene.Command("pause");
		var y = Position(scene.walls[0]).y;
		var time = Time.time;
		scene.Command("wait 5");
		Assert.Equal(y, Position(scene.walls[0]).y);
		// An unchanged Time.time means the stub's deltaTime (timeScale over the frame rate) was
		// zero for these frames.
		Assert.Equal(time, Time.time);
		scene.Command("pause");
		Assert.True(Position(scene.walls[0]).y > y);
	}

	[Fact]
	public void TheLabelsFollowTheScoreAndANewBest()
	{
		PlayerPrefs.SetInt("High Score", 3);
		scene.Command("play");
		GlobalVars.score = 5;
		scene.Command("wait 1");
		Assert.Equal("5", scene.score.text);
		Assert.Equal("High Score:\n 5", scene.best.text);
	}

	[Fact]
	public void TheShadowFollowsThePlayerWithItsRotation()
	{
		scene.Command("play");
		scene.Command("touch 900 500");
		Assert.Equal(Position(scene.player).x + 0.1, Position(scene.shadow).x, 4);
		Assert.Equal(Position(scene.player).y - 0.1, Position(scene.shadow).y, 4);
		Assert.Equal(scene.player.transform.rotation.ToString(), scene.shadow.transform.rotation.ToString());
	}
}
