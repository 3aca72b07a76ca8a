using UnityEngine;
/// <summary>
/// This script only rotates; it never moves the camera.
/// </summary>
[System.Serializable]
public class camera : MonoBehaviour {


	public Transform followObj;

	
	// Update is called once per frame
	public virtual void Update () 
    {
        transform.LookAt(followObj);
	}
}
