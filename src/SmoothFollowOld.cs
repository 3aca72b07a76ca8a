/*
 * A follow camera that trails the object tagged Pivot and lets the user orbit and raise it by
 * dragging. Update reads the mouse in the Windows and macOS editors and single touches elsewhere.
 * It turns drags that begin outside three screen rectangles into angle_offsetX and height_offsetY,
 * and raises both damping rates while the drag lasts. LateUpdate then eases the camera's yaw and
 * height toward these goals, places it behind the pivot and aims at it.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollowOld : MonoBehaviour {
	
	
	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	// How much we 
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	float wantedRotationAngle;
	float wantedHeight;
	
	Quaternion currentRotation;
	float currentRotationAngle;
	float currentHeight;
	
	
	
	public float angle_offsetX = 0;
	/// <summary>
	/// Vertical drag offset. Update clamps it to 0 through 1.2, and SetTarget resets it to height.
	/// </summary>
	private float height_offsetY;
	public float FirstHeightVal;
	
	private Vector3 touch1;
	private Vector3 touch2;
	
	public int platform;
    public Rect rect1;
    public Rect rect2;
    public Rect rect3;


    public virtual void Start()
    {
        platform = (int)Application.platform;
        // The rectangles are laid out on an 800 by 480 reference screen and then scaled; on a 1600
        // by 960 screen, rect1 becomes x 0, y 400, width 660, height 600.
        rect1 = new Rect(getX(0), getY(200), getX(330), getY(300));
        rect2 = new Rect(getX(570), getY(340), getX(260), getY(140));
        rect3 = new Rect(getX(680), getY(200), getX(120), getY(160));
    }
	
	
	
	public virtual void SetTarget (Transform obj)
	{
		target = obj;
		angle_offsetX = 0;
		height_offsetY = height;
	}
	
	
	
	// Update is called once per frame
	public virtual void Update ()
	{		
		
				
			
				if(platform ==  (int)RuntimePlatform.OSXEditor || platform == (int)RuntimePlatform.WindowsEditor)
				{ 
					
					// GUI rectangles measure y from the top, so the input y is flipped before the
					// test; a press inside any of the three rectangles leaves the camera alone.
					if( (!rect1.Contains(new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y) ))
						&& (!rect2.Contains(new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y) ))
						&& (!rect3.Contains(new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y) ))
					)
					{
						if(Input.GetMouseButtonDown(0))
					    {
						  touch1 = Input.mousePosition;
						  touch2 = Input.mousePosition;
					    }
						
						if(Input.GetMouseButton(0))
						{
							
							
							// touch1 and touch2 are reset to the pointer after each step, so these
							// differences are the movement since the last frame.
							int firstPx = (int)touch1.x;
							int secPx = (int)Input.mousePosition.x;
							
							int firstPy = (int)touch2.y;
							int secPy = (int)Input.mousePosition.y;
							
							
							// Integer division drops halves: a 7 pixel move adds 3 degrees, and a
							// 1 pixel move adds nothing.
							angle_offsetX = angle_offsetX + ((secPx - firstPx) / 2);
							// Dragging up 20 pixels lowers the offset by 1 here, while the touch
							// branch raises it for the same gesture.
							height_offsetY = height_offsetY -( (secPy - firstPy) / 20.0f);
								
								if(height_offsetY < 0)
									height_offsetY = 0;
								
								if(height_offsetY > 1.2f)
									height_offsetY = 1.2f;
							
							// At 6 and 60 frames per second, the camera closes a tenth of the
							// remaining gap each frame, against a thirtieth at 2 after release.
							rotationDamping = 6;
							heightDamping = 6;
							
							touch1 = Input.mousePosition;
						    touch2 = Input.mousePosition;
							
							
						}
						
						if(Input.GetMouseButtonUp(0))
						{
							rotationDamping = 2;
							heightDamping = 2;
						}
					}
				}
				else
				{
					for(int i = 0; i < Input.touchCount; i++)
					{
						// Only a lone touch steers the camera; with two or more fingers the loop
						// does nothing.
						if(Input.touchCount == 1)
					    {
						  Touch touch = Input.GetTouch(i);
						  if( (!rect1.Contains(new Vector2( touch.position.x, Screen.height - touch.position.y) ))
						  && (!rect2.Contains(new Vector2( touch.position.x, Screen.height - touch.position.y) ))
						  && (!rect3.Contains(new Vector2( touch.position.x, Screen.height - touch.position.y) ))
					      )
						  {
						    if(touch.phase == TouchPhase.Began)
						    {
							  touch1 = touch.position;
							  touch2 = touch.position;
						    }
						  
						    if(touch.phase == TouchPhase.Moved)
						    {
							  int firstPx = (int)touch1.x;
							  int secPx = (int)Input.mousePosition.x;
							
							  int firstPy = (int)touch2.y;
							  int secPy = (int)Input.mousePosition.y;
							
							
							  angle_offsetX = angle_offsetX + ((secPx - firstPx) / 2);
								height_offsetY = height_offsetY +( (secPy - firstPy) / 20.0f);
								
								if(height_offsetY < 0)
									height_offsetY = 0;
								
								if(height_offsetY > 1.2f)
									height_offsetY = 1.2f;
							
							  touch1 = touch.position;
						      touch2 = touch.position;
							
							  rotationDamping = 6;
							  heightDamping = 6;
						    }
						  
						    if(touch.phase == TouchPhase.Ended)
						    {
							  rotationDamping = 2;
							  heightDamping = 2;
						    }
					      }
					    }
					}
				}
		
	}



	
	public virtual void LateUpdate ()
	{
        // Target is looked up by the Pivot tag every frame, so SetTarget's choice does not last
        // past this call; with no pivot there is no target.
        target = GameObject.FindWithTag("Pivot")?.transform;
					
		if (!target)
			return;
		
		
		// Calculate the current rotation angles
		wantedRotationAngle = target.eulerAngles.y + angle_offsetX;
		// With a zero offset and a FirstHeightVal of 1, the camera settles 1.5 units above the
		// pivot.
		wantedHeight = target.position.y + height_offsetY + FirstHeightVal + 0.5f;
	
		currentRotationAngle = transform.eulerAngles.y;
		currentHeight = transform.position.y;
		
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		
		
		// Convert the angle into a rotation
		currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target		
		transform.position = target.position;
		// The offset is rotated by the damped yaw and added to the pivot, so with a distance of 10
		// the camera sits 9.7 units behind it before its height is replaced.
		transform.position = (currentRotation * new Vector3(0, 0, -distance + 0.3f)) + target.position;
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
		
		// Always look at the target
		transform.LookAt (target);
	}
	
	
	
    public virtual void OnGUI()
    {
    }
	
	/// <summary>
	/// Maps an x on the 800 pixel reference width to the current screen; 400 gives half the width,
	/// and getY does the same against 480.
	/// </summary>
	public virtual float getX (float valX)
	{
		float percent = (valX / 800) * 100;
		return (percent / 100) * Screen.width;
	}
	
	public virtual float getY (float valY)
	{
		float percent = (valY / 480) * 100;
		return (percent/100) * Screen.height;
	}

}
