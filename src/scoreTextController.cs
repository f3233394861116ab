using UnityEngine;
using UnityEngine.UI;

public class scoreTextController : MonoBehaviour
{
    public Text scoreText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        scoreText.text = GlobalVars.score.ToString();
        // Runs every frame, so a new best is written to PlayerPrefs as soon as the score passes
        // it.
        GlobalVars.checkForNewHighScore();


    }
}
