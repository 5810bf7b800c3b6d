using UnityEngine;

/// <summary>
/// Comet that starts above the screen and falls down-left; it is removed once past x = -250.
/// </summary>
public class CometDownBehv : MonoBehaviour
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
		// Speed band depends on game time when spawned: before 60 it is 40-50, after that 80-100,
		// so inspector values are overwritten.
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
		//comets dont change their direction
		cometMovement = new Vector3(-1.1f, -1.0f, 0.0f);
	}
	
	// Update is called once per frame
	void Update()
	{
		a.animateSprite(4,2,0,0,4,12);
		amountToMove = currentSpeed * Time.deltaTime;
		transform.Translate(cometMovement * amountToMove, Space.World);
		//destroys the comet gameobject if it goes off the screen
		if(transform.position.x < -250.0f)
		{
			Destroy(this.gameObject);
		}
	}
	
	public void setPositionAndSpeed()
	{
		// Speed is picked once per comet and never changes afterwards.
		currentSpeed = Random.Range(minSpeed, maxSpeed);
		x = Random.Range(110.0f, 180.0f);
		y = 128.6f;
		z = 75.0f;
		transform.position = new Vector3(x, y, z);
	}
}
