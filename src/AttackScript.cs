/*
 * Drives one enemy as a state machine keyed on isDead. At 0 it wanders toward random points near
 * the object tagged Player. At 1 it chases that object and, within 8 units, attacks and drains the
 * health bar. Above 1 it plays its death clip and is destroyed 3 seconds later. Each Update looks
 * up the Player by tag and recomputes distance before branching.
 */
using UnityEngine;
using System.Collections;
using Easy; 
public class AttackScript : MonoBehaviour 
{
	/// <summary>
	/// 0 wanders, 1 chases and attacks, and 2 or more dies; no code in this class changes it.
	/// </summary>
	public int isDead;
	public int abForTime;
	public float totalTime;
	public float Speed;
	public float distance;
	public Vector3 targetPosition;
	/// <summary>
	/// Frames left before a new wander target is picked; it starts at 0, so the first Update picks
	/// one.
	/// </summary>
	public int timethink;
	public int ab;
	public Vector3 targetPos = Vector3.zero;
	void Start () 
	{
        gameObject.AddComponent<NJGMapItem>();
        GetComponent<NJGMapItem>().type = 2;

        ab = 1;
		isDead = 0;
		totalTime = 8;
		Speed = 3;
		targetPos = GameObject.FindGameObjectWithTag("Player").transform.position;
		distance = Vector3.Distance(transform.position, targetPos);
	}
	
	// Update is called once per frame
	void Update () 
	{
		targetPos = GameObject.FindGameObjectWithTag("Player").transform.position;
		distance = Vector3.Distance(this.transform.position,targetPos);
			  if(isDead == 0)
			  { 
			 	if(timethink <= 0)
				{
					// Each offset is drawn from -400 to 399, since the integer Random.Range
					// excludes its upper bound, so the target lies at height 0 inside an 800-unit
					// square around the player.
					targetPosition = new Vector3(GameObject.FindGameObjectWithTag("Player").transform.position.x+Random.Range(-400, 400), 0, GameObject.FindGameObjectWithTag("Player").transform.position.z+Random.Range(-400, 400));
					
					// The next target comes after 100 to 199 frames.
					timethink = Random.Range(100, 200);				
				}
				else 
				{
					timethink--;
				}

              if(!GetComponent<Animation>().IsPlaying("Walk"))
			  {
				GetComponent<Animation>().CrossFade("Walk",0.1f);
			  }
			  // Matching the target's height to the enemy's keeps LookRotation level and stops
			  // MoveTowards from climbing or sinking.
			  targetPosition.y = this.transform.position.y;
			  Quaternion rotation = Quaternion.LookRotation((targetPosition-transform.position).normalized);
			  // Lerping by deltaTime turns the enemy gradually instead of snapping; the chase uses
			  // five times this rate.
			  transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * 1);
			  transform.position = Vector3.MoveTowards(transform.position,targetPosition, Time.deltaTime*Speed);
			  }
			 else if(isDead > 0 && isDead < 2)
			 {
			 	 targetPosition=GameObject.FindGameObjectWithTag("Player").transform.position;
		       	 // Once chasing starts, Speed stays at 10 units per second and is never set back
		       	 // to 3.
		       	 Speed = 10;
				 
			 	 if(distance>8)
			 	 {
					if(!GetComponent<Animation>().IsPlaying("Run"))
					{
				    	GetComponent<Animation>().CrossFade("Run");
					}
			  		targetPosition.y = this.transform.position.y;
			  		Quaternion rotation = Quaternion.LookRotation((targetPosition-transform.position).normalized);
			  		transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * 5);
			  		transform.position = Vector3.MoveTowards(transform.position,targetPosition, Time.deltaTime*Speed);
				 }
				 else
				 {
				 	// Within 8 units the bar loses one unit of width every frame, so the drain
				 	// rate follows the frame rate; the bar holds while the game is paused.
				 	if(Time.timeScale > 0)
				 		GameObject.FindGameObjectWithTag("HealthBar").GetComponent<UISprite>().width--;
					if(!GetComponent<Animation>().IsPlaying("Attack"))
					{
				    	GetComponent<Animation>().CrossFade("Attack");
					}
					else if(GetComponent<Animation>().IsPlaying("Attack")&&ab==1)
					{
						ab = 2;
						StartCoroutine(Wait());
					}
				 
				 }
			 }
		     else if(isDead > 1)
		     {
		     	GetComponent<Animation>().CrossFade("Death",0.1f);
 				Destroy(gameObject,3);
		     }
	
					
	}	
	
    IEnumerator Wait() 
	{
        yield return new WaitForSeconds(2f);
    }
}
