/*
 * Hooks the pause button to a toggle that stops time and play, then resumes both on the next
 * press.
 */
using UnityEngine;
using UnityEngine.UI;

public class onPauseButtonClick : MonoBehaviour
{
    public Button PauseButton;

    // Start is called before the first frame update
    void Start()
    {
        PauseButton.onClick.AddListener(togglePause);
    }

    private void togglePause()
    {
        Debug.Log("pressed pause");
        if(GlobalVars.isPlaying == true)
        {
            // A timeScale of 0 also halts motion scaled by deltaTime, as well as Invoke timers.
            Time.timeScale = 0f;
            GlobalVars.isPlaying = false;

        } else
        {
            GlobalVars.isPlaying = true;
            Time.timeScale = 1f;
        }
    }
}
