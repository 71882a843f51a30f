/*
 * Runs the object along path with iTween only after an enemy has been hit, playing Running and
 * facing a point 0.05 further along. While Hit_Body.shouldRun is false, it instead copies
 * StaticVariables.lastTransformPosition's local transform every frame.
 */
using UnityEngine;

public class Level4CommanderRunning : MonoBehaviour {
	
	public Transform[] path;
	public	float	percentage;
	public	float speed=0.003f;
	public bool shouldRun = true;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Hit_Body.enemyHitCount == 0 ||!shouldRun)
			return;
		
		if(!Hit_Body.shouldRun){
			CopyTransform(gameObject.transform, StaticVariables.lastTransformPosition.transform);
		}
		
		else if(gameObject != null )
		{
			gameObject.animation.CrossFade("Running");
			
			
			percentage+=speed;
			iTween.PutOnPath(gameObject,path,percentage);
			transform.LookAt(iTween.PointOnPath(path,percentage+0.05f));
		}
		
	}
	
	void CopyTransform(Transform dst,Transform src)
	{
		dst.localPosition = src.localPosition;
		dst.localRotation = src.localRotation;
		dst.localScale    = src.localScale;
	}
}
