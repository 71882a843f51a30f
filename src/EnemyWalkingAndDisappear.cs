using UnityEngine;

public class EnemyWalkingAndDisappear : MonoBehaviour {
	
	public Transform[] path;
	public	float	percentage;
	public	float speed=0.003f;
	public bool shouldRun = true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (FPSInputController.pauseBool || GameManeger.isGameOverScreenIsShowing)
			return;
		
		if(Hit_Body.enemyHitCount>0){//enemy is hit, stop walking
			return;
		}
		
		if(!Hit_Body.shouldRun){
			if(shouldRun)
			{
				shouldRun = false;
				// Snaps once to the shared last position. The local flag keeps the copy from
				// repeating.
				CopyTransform(gameObject.transform, StaticVariables.lastTransformPosition.transform);
			}
			return;
		}
		if(gameObject != null)
		{
			// At a speed of 0.003 per frame, reaching 0.95 takes about 317 frames.
			percentage+=speed;
			iTween.PutOnPath(gameObject,path,percentage);
			transform.LookAt(iTween.PointOnPath(path,percentage+0.05f));
			
			// Mission fails if the commander runs away
			if(percentage >= 0.95f)
			{
				Hit_Body.enemyHasEscpaed = 1;
			}
		}
		
	}
	
	void CopyTransform(Transform dst,Transform src)
	{
		dst.localPosition = src.localPosition;
		dst.localRotation = src.localRotation;
		dst.localScale    = src.localScale;
	}
}
