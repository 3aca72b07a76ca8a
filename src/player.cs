using UnityEngine;
[System.Serializable]
public class player : MonoBehaviour {

	public Transform[] checkPointArray; //List of all checkPoints
	[System.NonSerialized]
	//Where are we in the checkPointArray
	public static int currentCheckpoint; 
	//Which lap are we on
	[System.NonSerialized]
	public static int currentLap; 
	//Where we start the game
	[System.NonSerialized]
	public static Vector3 startPos;
	//How fast we can go
	private int moveMultiplier = 8; 
	
	public virtual void Start () {
		//Loop through checkPointArray list and 
		foreach (Transform trans in checkPointArray) {
			Color color = trans.renderer.material.color;
			color.a = 0.2f;
			trans.renderer.material.color = color;
			
		}
		// Expects at least one checkpoint; the first is highlighted as the next target.
		Color firstColor = checkPointArray[0].renderer.material.color;
		firstColor.a = 0.8f;
		checkPointArray[0].renderer.material.color = firstColor;
		
		// Static, so restartArea can send the player back here.
		startPos = transform.position;
	}

	public virtual void FixedUpdate () {
		rigidbody.AddForce(new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * moveMultiplier);
}
}
