/*
 * Sends the player back to player.startPos with zero velocity when it enters this trigger.
 */
using UnityEngine;
[System.Serializable]
public class restartArea : MonoBehaviour {
	


public virtual void OnTriggerEnter (Collider other) {
	if (other.CompareTag ("Player")) {
		other.rigidbody.velocity = Vector3.zero;
		other.transform.position = player.startPos;
	}
}	
}
