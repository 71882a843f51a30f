using System;
using UnityEngine;



/// <summary>
/// Sprite button for the HUD. A click counts only when both the press and the release raycast onto
/// this object's own collider. It therefore needs a 3D collider, a SpriteRenderer and an
/// AudioSource.
/// </summary>
public class DialogButton : MonoBehaviour {
/// <summary>
/// Raised with this button's GameObject. Each += adds one more handler. With no handler attached, a
/// release neither raises anything nor plays the sound.
/// </summary>
public event Action<GameObject> TouchDown_Click_Event;
	// public variables called from dialog button
	// you have to set these variables from each dialog button object for different functionality of button
	public Sprite texture1; // button image normal
	public Sprite texture2; // button image pressed state
	public bool hasTexture; // if need texuture
	private bool disabled; // if disable button
	private SpriteRenderer render; // spirte renderer
	public Camera cam; // cam for hud
	private Transform selected;	// check weather any button is selected
	private float px, py; // button position
	public int Tagging; // do some tag work
	public AudioClip buttonSound; // button click sound
	private bool isActive = true; // check weather button is active
	public float offsetX=0.1f; //Need to set offset x value as per button perssed state
	public float offsetY=0.1f; // Need to set offset for button

	// Multiresolution support

	public bool MultiresPosition =true;
	public bool MultiresScale =true;
	public bool maintainAspectRation =true;
	public int DefaultScreenWidth=1024;
	public int DefaultScreenHeight=768;

	private bool isTouchDown;   // check for touch down at button

	// Use this for initialization
	void Start()
	{

		//Camera Initialization for Dialog Button
		if (cam == null) {
			// When cam is unset, an object tagged HUDCamera must exist, or this line throws.
			cam = GameObject.FindGameObjectWithTag ("HUDCamera").GetComponent<Camera> ();		
		}
		/// Support for Multirresoluitn maintaning Aspect Ratio and Position of Sprites

		if(MultiresScale &&MultiresPosition){
			makeMultiresolution(MultiresScale,MultiresPosition);
		}
		else{
			if(MultiresPosition){
				makeMultiresolution(false,true);
			}
			if(MultiresScale){
				makeMultiresolution(true,false);
			}
		}
		// Read after the resolution adjustment, so the press and release tweens return to the
		// adjusted scale.
		px = gameObject.transform.localScale.x;
		py = gameObject.transform.localScale.y;
		render = gameObject.GetComponent<SpriteRenderer>();				
	}
	// for delay in activation of button
	public void SetActive(bool s)
	{
		isActive = s;
	}
	// get button state active or not
	public bool GetActive()
	{
		return isActive;
	}
	// set the button disable
	public void SetDisable(bool s)
	{
		disabled = s;
	}
	// check weather button is disabled or not
	public bool isDisabled()
	{
		return disabled;
	}
	//shows normal texture state of button (texture 1)
	public void Normal()
	{
		if(hasTexture)
			render.sprite = texture1;
	}
	// show pressed mode texture state (texture2)
	public void Selected()
	{
		if(hasTexture)
			render.sprite = texture2;
	}	

	// Update is called once per frame
	void Update () 
	{
		// check for clicking at button
		if(isActive)
		{
			Ray r = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			Vector2 mp = new Vector2(Input.mousePosition.x,Screen.height - Input.mousePosition.y);
		
			// Only the iPhone player reads touches. Every other platform uses mouse button 0.
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// Any finger ending while this button is selected finishes the press, not just the
				// finger that began it.
				for(int i = 0 ; i < Input.touchCount ; i++)
				{
					
					Touch touch = Input.GetTouch(i);
					r = cam.ScreenPointToRay(touch.position);
					if(touch.phase == TouchPhase.Began)
					{
						// Objects more than 100 units from the camera are never hit.
						if(Physics.Raycast(r,out hit,100f))
						{
							// Only a collider on this very transform selects the button. One on a
							// child object does not.
							if(hit.collider.transform == transform)
							{
								selected = transform;
								isTouchDown = true;
								if(!disabled)
								{
									if(hasTexture)
										render.sprite = texture2;
									iTween.ScaleTo(gameObject,iTween.Hash("x",px-offsetX,"y",py-offsetY,"time",0.4f,"easetype",iTween.EaseType.easeOutElastic));
								}
							}
						}
					}
					if(touch.phase == TouchPhase.Moved)
					{
						if(selected && !disabled)
						{
							if(Physics.Raycast(r,out hit,100f))
							{
								if(selected == hit.collider.transform)
								{
									if(isTouchDown)
									{
										if(hasTexture)
											render.sprite = texture2;
										iTween.ScaleTo(gameObject,iTween.Hash("x",px-offsetX,"y",py-offsetY,"time",0.4f,"easetype",iTween.EaseType.easeOutElastic));
									}
									else
									{
										iTween.ScaleTo(gameObject,iTween.Hash("x",px,"y",py,"time",0.4f,"easetype",iTween.EaseType.easeOutElastic));
									}
								}
							}
						}
					}
					// The visual reset comes before the hit test, so the button looks normal again
					// even when released away from it.
					if(touch.phase == TouchPhase.Ended)
					{
						if(selected)
						{
							if(isTouchDown)
							{							
								isTouchDown = false;
								if(!disabled)
								{
									iTween.ScaleTo(gameObject,iTween.Hash("x",px,"y",py,"time",0.4f,"easetype",iTween.EaseType.easeOutElastic));
									if(hasTexture)
										render.sprite = texture1;
								}
							}
							if(Physics.Raycast(r,out hit,100f))
							{
								if(TouchDown_Click_Event!=null)
								{
									if(selected == hit.collider.transform)
									{
										TouchDown_Click_Event(gameObject);
										audio.PlayOneShot(buttonSound);
									}	
								}
							}
							// Cleared whatever the outcome, so one press raises at most one event.
							selected = null;
						}
					}
				}
			}
			else
			{
				if(Input.GetMouseButtonDown(0))
				{
					if(Physics.Raycast(r,out hit,100f))
					{
						if(hit.collider.transform == transform)
						{
							selected = transform;
							isTouchDown = true;
							if(!disabled)
							{
								if(hasTexture)
									render.sprite = texture2;
								iTween.ScaleTo(gameObject,iTween.Hash("x",px-offsetX,"y",py-offsetY,"time",0.4f,"easetype",iTween.EaseType.easeOutElastic));
							}
						}
					}
				}
				// Re-applied every frame while held over the button. Dragging off leaves the
				// pressed look until release.
				if(Input.GetMouseButton(0) && selected && !disabled)
				{
					if(Physics.Raycast(r,out hit,100f))
					{
						if(selected == hit.collider.transform)
						{
							if(isTouchDown)
							{
								if(hasTexture)
									render.sprite = texture2;
								iTween.ScaleTo(gameObject,iTween.Hash("x",px-offsetX,"y",py-offsetY,"time",0.4f,"easetype",iTween.EaseType.easeOutElastic));
							}
							else
							{
								iTween.ScaleTo(gameObject,iTween.Hash("x",px,"y",py,"time",0.4f,"easetype",iTween.EaseType.easeOutElastic));
							}
						}
					}
				}
				else if(Input.GetMouseButtonUp(0))
				{
					if(selected)
					{
						if(isTouchDown)
						{							
							isTouchDown = false;
							if(!disabled)
							{
								iTween.ScaleTo(gameObject,iTween.Hash("x",px,"y",py,"time",0.4f,"easetype",iTween.EaseType.easeOutElastic));
								if(hasTexture)
									render.sprite = texture1;
							}
						}
						if(Physics.Raycast(r,out hit,100f))
						{
							if(TouchDown_Click_Event!=null)
							{
								if(selected == hit.collider.transform)
								{
									TouchDown_Click_Event(gameObject);
									audio.PlayOneShot(buttonSound);
								}	
							}
						}
						selected = null;
					}
				}
			}
		}
	}

	/// <summary>
	/// Rect centred on the button, with y measured from the top of the screen.
	/// </summary>
	private Rect createRect()
	{
		// Create Rect with Multiresolution Support
		Rect r = new Rect(cam.WorldToScreenPoint(transform.position).x-(Utils.getX(render.sprite.rect.width))/2,
		                  Screen.height-cam.WorldToScreenPoint(transform.position).y - (Utils.getY(render.sprite.rect.height))/2,
		                  Utils.getX(render.sprite.textureRect.width),Utils.getY(render.sprite.textureRect.height));
		return r;
	}

	/// <summary>
	/// Scales x by (DefaultScreenHeight/DefaultScreenWidth)·(width/height). With 1024×768 defaults
	/// on 1920×1080 that is 0.75 × 1.778 ≈ 1.333, so a scale of 1 becomes 1.333. On a 1024×768
	/// screen nothing changes.
	/// </summary>
	public void makeMultiresolution(bool MultiresScale,bool MultiresPosition)
	{	
		float screenwidth = Screen.width;
		float Screenheight= Screen.height;
		float textureWidth = transform.localScale.x;
		float textureHeight = transform.localScale.y;
		// Scale The Size of the Texture as per the client Size
		float newScaleX = textureWidth * DefaultScreenHeight / DefaultScreenWidth * screenwidth / Screenheight;
		float newScaleY = textureHeight * DefaultScreenWidth / DefaultScreenHeight * screenwidth / Screenheight;
		float newScaleYDependant = textureHeight * DefaultScreenHeight / DefaultScreenWidth * screenwidth / Screenheight;
		
		float newScaleXDependant = textureHeight * DefaultScreenWidth / DefaultScreenHeight * Screenheight / screenwidth;
		float newScaleYDependant1 = textureHeight * DefaultScreenHeight / DefaultScreenWidth * Screenheight / screenwidth;
		// Scale the Texture as per the new and now the position is also set as per scaling 
		if(MultiresScale)
		{
			if(!maintainAspectRation){
				transform.localScale=new Vector3 (newScaleX,transform.localScale.y,transform.localScale.z);
			}
			else
			{
				// y gets the same factor as x, keeping the x:y ratio of the scale.
				transform.localScale=new Vector3 (newScaleX,newScaleYDependant,transform.localScale.z);
			}
		}

		if(MultiresPosition)
		{
			// Uses the same factor as the scale: x 2.0 becomes about 2.667 on 1920×1080. y and z
			// stay as they are.
			float newPosX = transform.localPosition.x * DefaultScreenHeight / DefaultScreenWidth * screenwidth / Screenheight;
			// position changed and now setting it back
			transform.localPosition = new Vector3(newPosX,transform.localPosition.y,transform.localPosition.z);
		}
	}
}
