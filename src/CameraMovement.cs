/*
 * Glides the camera in a straight line to a target at constant speed. Move starts the glide, and
 * each physics step advances it until the camera lands and IsMoving clears.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {

	private bool isMoving;

	private Vector3 target = Vector3.zero;
	private Vector3 startPos = Vector3.zero;
	private float speed = 2.0f;
	private float dist;
	
	private float startTime;
	
	public bool IsMoving {get {return isMoving;}}

	public void Move(Vector3 tar){

		startTime = Time.time;
		
		isMoving = true;
		target = tar;

		// The start z is forced to -10, the depth that callers also give their targets.
		startPos = new Vector3(transform.position.x, transform.position.y, -10.0f);

		dist = Vector3.Distance(startPos, target);

	}
	
	void OnDrawGizmos(){

		Debug.DrawLine(this.transform.position, target, Color.cyan);
		
	}
	
	void FixedUpdate () {
		
		if(isMoving){

			float distTravelled = (Time.time - startTime) * speed;

			// t is the distance covered over the total distance; for example, a 3-unit move at
			// speed 2 reaches t = 1 after 1.5 seconds.
			float t = distTravelled / dist;

			if(t >= 1.0f){
				transform.position = target;
				isMoving = false;

				}else{

			Debug.Log("Moving Camera!");
			transform.position = Vector3.Lerp(startPos, target, t);
				}

			}
		
	}
}
