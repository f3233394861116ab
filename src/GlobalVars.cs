/*
 * Holds game state shared as static fields by every script here: the score, whether play is
 * running, and the high score. The high score is stored in PlayerPrefs under one key.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalVars 
{
	public static int score;
	public static int tempVar;
	public static bool isPlaying = true;
	public static int highScore;

	public static void disablePlayerAnim()
	{
		var playerObj = GameObject.Find("Player");
		Animator playerAnim = playerObj.GetComponent<Animator>();
		playerAnim.enabled = false;
	}

	public static void enablePlayerAnim()
    {
		var playerObj = GameObject.Find("Player");
		Animator playerAnim = playerObj.GetComponent<Animator>();
		playerAnim.enabled = true;
	}

    public static void saveHighScore(int score)
    {
        PlayerPrefs.SetInt("High Score", score);
        PlayerPrefs.Save();
    }

    public static int loadHighScore()
    {
        // Also refreshes the highScore field; if nothing was saved yet, PlayerPrefs returns 0.
        highScore = PlayerPrefs.GetInt("High Score");
        return highScore;
    }

    public static void checkForNewHighScore()
    {
        // A tie keeps the stored value, so a save happens only when the score is strictly greater.
        if (score > loadHighScore()) {
            highScore = score;
            saveHighScore(highScore);
        }
    }
}
