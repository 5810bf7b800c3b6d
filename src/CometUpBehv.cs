using UnityEngine;

/// <summary>
/// Mirror of the falling comet: spawns below the screen at y = -128.6 and rises up-left.
/// </summary>
public class CometUpBehv : MonoBehaviour
{
	public float minSpeed;
	public float maxSpeed;
	float currentSpeed;
	float x;
	float y;
	float z;
	float amountToMove;
	
	Vector3 cometMovement;
	aniSprite a;
	// Use this for initialization
	void  Start ()
	{
		a = gameObject.GetComponent<aniSprite>();
		// Threshold and bands match the falling comet, so both comet kinds speed up together.
		if(GameBehv.timer < 60)
		{
			minSpeed = 40.0f;
			maxSpeed = 50.0f;
		}
		else 
		{
			minSpeed = 80.0f;
			maxSpeed = 100.0f;
		}
		setPositionAndSpeed();
		cometMovement = new Vector3(-1.1f, 1.0f, 0.0f);
	}
	
	// Update is called once per frame
	void Update()
	{
		// Differs from the falling comet only in the fourth argument to animateSprite.
		a.animateSprite(4,2,0,1,4,12);
		amountToMove = currentSpeed * Time.deltaTime;
		transform.Translate(cometMovement * amountToMove, Space.World);
		if(transform.position.x < -250.0f)
		{
			Destroy(this.gameObject);
		}
	}

	//set a new location and speed for every comet instance
	public void setPositionAndSpeed()
	{	
		currentSpeed = Random.Range(minSpeed, maxSpeed);
		x = Random.Range(110.0f, 180.0f);
		y = -128.6f;
		z = 75.0f;
		transform.position = new Vector3(x, y, z);
	}
}
