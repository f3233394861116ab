using UnityEngine;
using UnityEngine.UI;

public class highScoreTextController : MonoBehaviour
{
	public Text text;
	// Start is called before the first frame update
	void Start()
	{
		text.text = "High Score:\n " + GlobalVars.loadHighScore().ToString();
	}

	// Update is called once per frame
	void Update()
	{
		// Reads the cached value so the label follows a new best mid-round without touching
		// PlayerPrefs each frame.
		text.text = "High Score:\n " + GlobalVars.highScore.ToString();
	}
}
