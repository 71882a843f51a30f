/*
 * Drives an enemy's firing loop, counted in frames: once pause and game over are clear and
 * AS_Bullet.isFiringStartInLevel4 is set, it starts the Firing animation and spawns a muzzle
 * effect at Nosel that is destroyed after 0.3 seconds. After any Hit_Body hit, firing waits until
 * 20 frames have been counted.
 */
using UnityEngine;

public class EnemyFiring : MonoBehaviour {
	public Transform Myself;
	public Transform Nosel;
	
	public GameObject prefabMuzzle;
	
	internal bool isStartanimation;
	public	int totalTimeSpend;
	
	internal int bulletsinEnemyGun;
	internal  bool  isStartFiring;
	internal int timeToStartfiring;
	internal	int firingTimeLimit;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//if pause
		if (FPSInputController.pauseBool || GameManeger.isGameOverScreenIsShowing)
			return;
		
		if(Nosel==null)
			return;
		
		if(!AS_Bullet.isFiringStartInLevel4){
			return;
		}
		
		
		
		timeToStartfiring++;
		
		if(Hit_Body.enemyHitCount>0){
			firingTimeLimit=20;
		}else
			firingTimeLimit =0;
		
		//Execute time gap
		if(timeToStartfiring<firingTimeLimit){
			
			return;
		}
		
		
		totalTimeSpend=totalTimeSpend+1;
		
		
		if(!isStartFiring){
			isStartFiring=true;
			gameObject.animation.CrossFade("Firing");
		}
		
		
		
		// A shot comes every 11 frames; the seventh shot finds the counter above 5, resets it and
		// sets totalTimeSpend to -50, so the next burst starts 61 frames later.
		if(totalTimeSpend>10)
		{
				if(bulletsinEnemyGun>5)
				{	
					bulletsinEnemyGun=0;
					totalTimeSpend= -50;//longer pause before the next round
				}
				else
				{
					bulletsinEnemyGun++;
					totalTimeSpend=0;//short gap before the next shot
				}
			GameObject goMuzzle = (GameObject)Instantiate(prefabMuzzle,Nosel.transform.position,Nosel.transform.rotation);
			Destroy(goMuzzle,0.3f);								
		}
		
		
	
	}
	
	
	private bool checkIsDie(){
		
		if(Hit_Body.enemyHitCount==0){
			return false;
		}
		return true;
	}
}
