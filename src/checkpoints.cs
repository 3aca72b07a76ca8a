/*
 * Trigger checkpoints that advance the player's lap and checkpoint counters, which are statics
 * shared with player. A trigger counts only when it is the checkpoint at player.currentCheckpoint
 * in the player's array. Update wraps that index from 4 back to 0.
 */
using UnityEngine;

[System.Serializable]
public class checkpoints : MonoBehaviour {
	
	[System.NonSerialized]
	public static Transform playerTransform;

	[System.NonSerialized]
	public static int count;
	[System.NonSerialized]
	public static int Lapcount;
	
	public GameObject GameController;
	
	public  int levelcount;
	
	
	
public static void  reset (){
	player.currentLap = 0; 
	player.currentCheckpoint = 0; 
	count = 0;
	Lapcount = 0;
	}

public virtual void Start (){
	playerTransform  = GameObject.Find("Sphere (Player)").transform;
}


public virtual void  Update (){
    if (player.currentCheckpoint == 4)
		player.currentCheckpoint = 0;
}

 public virtual void OnTriggerEnter (Collider other)
{
    

    if (other.CompareTag ("Player")) {
        if (transform == ((player)playerTransform.GetComponent(typeof(player))).checkPointArray[player.currentCheckpoint].transform ) {
            if (player.currentCheckpoint < 4)
            {
				if(player.currentCheckpoint == 0)
					player.currentLap++;
				player.currentCheckpoint++;
				
				count++;
				
				// count rises with every accepted checkpoint, so every fourth one adds a lap:
				// after checkpoints 1 to 4, count is 4 and Lapcount becomes 1.
				if( (count % 4) == 0)
					Lapcount++;
			}
            
            visualAid ();
        }
		
		
    }
}

public virtual void  visualAid (){
    //Go through all the transforms in the array of player's checkpoints
    //and make them all clear
    foreach (Transform trans in ((player)playerTransform.GetComponent(typeof(player))).checkPointArray) {
			Color color = trans.renderer.material.color;
			color.a = 0.2f;
			trans.renderer.material.color = color;
	}
}

}
