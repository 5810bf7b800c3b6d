using UnityEngine;

public class LargeAsteroidBehv : MonoBehaviour
{
	public float minSpeed;
	public float maxSpeed;
	float currentSpeed;
	float x;
	float y;
	float z;
	float amountToMove;
	
	Vector3 rotateAxis;
	
	// Use this for initialization
	void  Start ()
	{
		// Asteroids switch bands later than comets, at 101, and jump from 75-150 to 300-350.
		if(GameBehv.timer < 101)
		{
			minSpeed = 75.0f;
			maxSpeed = 150.0f;
		}
		else 
		{
			minSpeed = 300.0f;
			maxSpeed = 350.0f;
		}
		setPositionAndSpeed();
		//init vector3 for rotation of the asteroid
		rotateAxis = new Vector3(0.0f, 0.0f, 1.0f);
	}
	
	// Update is called once per frame
	void Update()
	{
		amountToMove = currentSpeed * Time.deltaTime;
		// Moves relative to the main camera's axes, so "left" follows the camera rather than world
		// X.
		transform.Translate(Vector3.left * amountToMove, Camera.main.transform);
		// Spin rate uses the same amount as travel, so faster asteroids also turn faster.
		transform.Rotate(rotateAxis * amountToMove, Space.World);
		//destroys the asteroid gameobject if it goes off the screen
		if(transform.position.x < -250.0f)
		{
			Destroy(this.gameObject);
		}
	}
	
	public void setPositionAndSpeed()
	{
		currentSpeed = Random.Range(minSpeed, maxSpeed);
		x = 200.0f;
		y = Random.Range(-86.45f, 56.75f);
		z = 75.0f;
		transform.position = new Vector3(x, y, z);
	}
}
