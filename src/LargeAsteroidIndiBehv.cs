using UnityEngine;

/// <summary>
/// Stationary spinning asteroid: unlike the flying one it keeps its placed position and is never
/// destroyed.
/// </summary>
public class LargeAsteroidIndiBehv : MonoBehaviour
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
	void Start()
	{
		setPositionAndSpeed();
		//init vector3 for rotation of the asteroid
		rotateAxis = new Vector3(0.0f, 0.0f, 1.0f);
	}
	
	// Update is called once per frame
	void Update()
	{
		amountToMove = currentSpeed * Time.deltaTime;
		transform.Rotate(rotateAxis * amountToMove, Space.World);
	}
	
	public void setPositionAndSpeed()
	{
		// Uses the inspector min and max as set, since nothing here overrides them.
		currentSpeed = Random.Range(minSpeed, maxSpeed);
	}
}
