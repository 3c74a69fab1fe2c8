/*
 * Keeps the camera's x and y and holds it 21 units behind the ball on z, so a ball at z 100 puts
 * the camera at z 79.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public GameObject ball;
	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
	    transform.position = new Vector3(transform.position.x,transform.position.y,ball.transform.position.z - 21);
	}
}
