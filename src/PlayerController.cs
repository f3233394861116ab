/*
 * Moves the player toward the first touch while play runs, and ends or restarts a round. Touches
 * at or above y = 3.2 are ignored. Otherwise the player turns toward the touch and slides along
 * the line y = 3.2 to its x. A collision ends play, and resetGameObjects restores the walls,
 * player, score and menu.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public GameObject GameOverMenu;
    public GameObject PlayerShadow;
    public float movementSpeed = 0.05F;
    public float rotationSpeed = 30;

    Vector3 touchPosition;
    GameObject[] walls;
    Quaternion originalRotation;

    private void Awake()
	{
        Application.targetFrameRate = 45;
    }

	void Start()
	{
        // With zero gravity, bodies don't fall on their own, and the player moves only through its
        // transform.
        Physics2D.gravity = Vector2.zero;
        originalRotation = transform.rotation;
    }

	// Update is called once per frame
	void Update()
    {
        var cam = Camera.main;

        if (GlobalVars.isPlaying == true)
        {
            if (Input.touchCount > 0)
            {
                touchPosition = cam.ScreenToWorldPoint(Input.GetTouch(0).position);

                if (touchPosition.y < 3.2)
                {
                    Quaternion rotation = Quaternion.LookRotation(touchPosition - transform.position, Vector3.forward);
                    transform.rotation = Quaternion.Slerp(transform.rotation, rotation, rotationSpeed * Time.deltaTime);

                    // The lerp factor grows with score. At score 0 it is 0.05 + 0.05 = 0.1, and at
                    // score 9 it is 0.55. Vector2.Lerp clamps it at 1, reached at score 18.
                    transform.position = Vector2.Lerp(transform.position, new Vector3(touchPosition.x, 3.2F, 0), movementSpeed + ((GlobalVars.score + 1) * 0.05F));
                }
            }
        }
    }

    //Toggled after game over allows the player to restart
    public void resetGameObjects()
    {
        walls = GameObject.FindGameObjectsWithTag("Wall");

        foreach(var obj in walls)
        {
            obj.GetComponent<WallController>().resetPosition();
        }
        transform.position = new Vector3(0, 3.2F, 0);

        transform.rotation = originalRotation;

        GlobalVars.score = 0;

        GameOverMenu.SetActive(false);

        GlobalVars.isPlaying = true;
	}

    //When the player collides with the wall the game is over
    private void OnCollisionEnter2D(Collision2D c)
	{
        
        // Stopping play here also freezes every wall, since they check this flag each frame.
        GlobalVars.isPlaying = false;

        GameOverMenu.SetActive(true);

        GlobalVars.checkForNewHighScore();
    }
}
