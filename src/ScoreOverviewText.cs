using UnityEngine;
using UnityEngine.UI;

public class ScoreOverviewText : MonoBehaviour
{
	public Text text;
	// Start is called before the first frame update
	void Start()
	{
        text.text = ("High Score: " + GlobalVars.loadHighScore().ToString() + "\nThis round: " + GlobalVars.score.ToString());
    }

	// Update is called once per frame
	void Update()
    {
        // Rebuilt each frame from PlayerPrefs so the game-over screen shows the value saved at
        // collision.
        text.text = ("High Score: " + GlobalVars.loadHighScore().ToString() + "\nThis round: " + GlobalVars.score.ToString());

    }
}
