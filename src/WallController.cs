/*
 * Scrolls a wall upward while play runs. When it passes the top marker, it moves back below the
 * screen and adds one point. Walls starting at x < 0 negate their random x range, so they stay on
 * their side. Like the player, the wall speeds up by 0.05 per point.
 */
using UnityEngine;

public class WallController : MonoBehaviour
{
	private Rigidbody2D body;
	private Vector3 topOfScreen;
	private Vector3 bottomOfScreen;
    private Vector3 PlayerHeight;

    private Vector2 initialPosition;

	public float movementSpeed = 0.9F;


	private float positionFactorMax = 1.8F;
	private float positionFactorMin = 0.75F;

	// Start is called before the first frame update
	void Start()
	{
		body = GetComponent<Rigidbody2D>();
		topOfScreen = GameObject.Find("topOfScreen").transform.position;
		bottomOfScreen = GameObject.Find("bottomOfScreen").transform.position;


        initialPosition = transform.position;

        PlayerHeight = GameObject.Find("Player").transform.position;

        if(initialPosition.x < 0)
		{
			positionFactorMax = -positionFactorMax;
			positionFactorMin = -positionFactorMin;
		}
		// Play is off after startup, so the walls stay still until something sets isPlaying again.
		GlobalVars.isPlaying = false;
	}

	//Toggled after game over sets walls to the default screen position
	public void resetPosition()
	{
		transform.position = new Vector3(Random.Range(positionFactorMin, positionFactorMax), initialPosition.y, 0);
	}

	// Update is called once per frame
	void Update()
	{
		if (GlobalVars.isPlaying == true)
		{
			body.velocity = transform.up * (movementSpeed + ((GlobalVars.score + 1) * 0.05F));
			if (transform.position.y >= topOfScreen.y)
			{
				// The wall reappears 2 units below the bottom marker, with a new random x and a
				// width scale between 0.75 and 1.8.
				transform.position = new Vector3(Random.Range(positionFactorMin, positionFactorMax), bottomOfScreen.y - 2, 0);
				transform.localScale = new Vector3(Random.Range(.75F, 1.8F), 1, 0);
				GlobalVars.score++;
			}
		}
		else
		{
			body.velocity = new Vector3(0, 0, 0);
		}
	}
    
}
