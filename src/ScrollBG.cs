using UnityEngine;

//This script moves the Background offscreen
//once it passes a certain point it replaces the bg 
//behind the player to create a looping affect.

public class ScrollBG : MonoBehaviour 
{
    private float floatSpeed = 50; //scroll speed
    private float amountToMove;
    private Transform myTransform;
	
	void Start()
	{
        myTransform = transform;
	}
	
	void Update() 
	{
        amountToMove = floatSpeed * Time.deltaTime;
		
        if (GameBehv.isAlive) 
		{
			myTransform.Translate(Vector3.left * amountToMove);
		}

        // Moves 50 units/s only while GameBehv.isAlive. Past x = -312 it jumps to 624, a 936-unit
        // wrap.
        if (myTransform.position.x < -312)
        {
			myTransform.position = new Vector3(624f, myTransform.position.y, myTransform.position.z);
        }
	}
}
