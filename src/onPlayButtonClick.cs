/*
 * When the play button is clicked, slides the title UI out and the score, pause and high score UI
 * in. Play starts at once. After 1.36 seconds, the player's Animator is turned off through
 * GlobalVars.
 */
using UnityEngine;
using UnityEngine.UI;

public class onPlayButtonClick : MonoBehaviour
{
    public Button PlayButton;

    public Animator PauseAnim;
    public Animator BtnAnim;
    public Animator TextAnim;
    public Animator PlayerAnim;
    public Animator ScoreAnim;
    public Animator HighScoreAnim;

	// Start is called before the first frame update
	void Start()
    {

        GlobalVars.isPlaying = false;

        PlayButton.onClick.AddListener(removeUIElementsAnimation);
    }
    
    void disablePlayerAnim() 
    {
        GlobalVars.disablePlayerAnim();
	}

	void removeUIElementsAnimation()
    {
        TextAnim.Play("TextSlide");
        BtnAnim.Play("ButtonSlideAnimation");
        PlayerAnim.Play("PlayerSlideInPlace");

        // Invoke finds the method by name, so disablePlayerAnim must keep exactly that name.
        Invoke("disablePlayerAnim", 1.36F);

        ScoreAnim.Play("ScoreSlideIn");
        PauseAnim.Play("PauseButtonSlideIn");
        HighScoreAnim.Play("HighScoreTextSlide");


        GlobalVars.isPlaying = true;
    }
}
