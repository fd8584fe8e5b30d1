/*
 * Moves a vehicle along its local axes once StartMove is set, and handles launching or blowing it
 * up before snapping it back to its start pose. Start records that pose and hides every pooled
 * bomb trail and explosion. Explode and ResetVehicleBombEffect run the same timed sequence. That
 * sequence picks pool entries by a shared bomb index, shows a trail and then an explosion, and
 * calls ResetVehicle partway through.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Vehicle : MonoBehaviour
{
	public bool startMove = false;
	public GameObject PointLights;
	public float carSpeed = 100f;

	//Bomb Effect
	public AudioClip fireExpBrrSound;
	public AudioClip fireExpSound;
	public AudioClip fireExpAftrSound;
	public List<GameObject> bombExplodEffects = new List<GameObject>();
	public List<GameObject> bombTrails = new List<GameObject>();


	public Animator ZombieAnimController;
	/* Control */
	public bool StartMove { get { return startMove; } set { startMove = value; } }

	private bool upgoes =false;
	private bool upgoesbyBomb =false;
	public bool UpGoes { get { return upgoes; } set { upgoes = value; } }
	public bool UpGoesByBomb { get { return upgoesbyBomb; } set { upgoesbyBomb = value; } }

	private bool pointLightShake;

	private Vector3 startPos = Vector3.zero;
	private Quaternion startRot = Quaternion.identity;

	
	// Use this for initialization
	void Start ()
	{		
		startPos = this.transform.position;
		startRot = this.transform.rotation;


		foreach(GameObject obj in bombExplodEffects)
		{
			obj.SetActive(false);
		}
		foreach(GameObject obj2 in bombTrails)
		{
			obj2.SetActive(false);
		}

	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(StartMove)
		{
			// upgoes wins if both flags are set; with carSpeed 100 it rises 100 and moves back 400
			// units per second, while the bomb case gives 200 up and 1000 back.
			if(upgoes)
			{
				transform.Translate(new Vector3(0f,.5f,-2f)*carSpeed*2f*Time.deltaTime);
			}
			else if(UpGoesByBomb)
			{
				transform.Translate(new Vector3(0f,1f,-5f)*carSpeed*2f*Time.deltaTime);
			}
			else
			{
				transform.Translate(Vector3.forward *carSpeed* Time.deltaTime);
			}
		}
	}
		
	public void ZombieWalkAnim()
	{


		// Each of these methods turns on one flag and clears the other two, writing only when its
		// target flag is off.
		if(ZombieAnimController && !ZombieAnimController.GetBool("OnIdle"))
		{
			ZombieAnimController.SetBool("OnIdle",true);
			ZombieAnimController.SetBool("OnNone",false);
			ZombieAnimController.SetBool("OnStrech",false);
		}
	}
	public void ZombieNoneAnim()
	{

		
		if(ZombieAnimController && !ZombieAnimController.GetBool("OnNone"))
		{
			ZombieAnimController.SetBool("OnIdle",false);
			ZombieAnimController.SetBool("OnNone",true);
			ZombieAnimController.SetBool("OnStrech",false);
		}
	}
	public void ZombieIdleAnim()
	{
		if(ZombieAnimController && !ZombieAnimController.GetBool("OnStrech"))
		{
			ZombieAnimController.SetBool("OnIdle",false);
			ZombieAnimController.SetBool("OnNone",false);
			ZombieAnimController.SetBool("OnStrech",true);
		}
	}

	public void ForceUp()
	{
		Vector3 dir = new Vector3(0f,100f,0f);
		
		// An impulse of 100000 units straight up, applied in one step.
		Vector3 force = dir * 1000f;
		
		GetComponent<Rigidbody>().AddForce(force,ForceMode.Impulse);
	}

	public void ResetVehicle()
	{
		this.transform.position = startPos;
		this.transform.rotation = startRot;
		StartMove = false;
		upgoes = false;
		UpGoesByBomb= false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Collider>().enabled = true;
		ZombieNoneAnim();			
	}

	public void ResetVehicleBombEffect()
	{
		
		if(fireExpBrrSound)
		{
			AudioSource.PlayClipAtPoint(fireExpBrrSound, this.transform.position);
		}
		
		StartCoroutine(ResetAfterExplode());
	}
	IEnumerator ResetAfterExplode()
	{
			// GameGUIFSM.bombNumber must index an entry in both lists; the trail is parented to
			// the vehicle so it follows it for one second.
			bombTrails[GameGUIFSM.bombNumber].transform.position = this.transform.position;
			bombTrails[GameGUIFSM.bombNumber].transform.parent = this.transform;
			bombTrails[GameGUIFSM.bombNumber].SetActive(true);
		
		yield return new WaitForSeconds(1f);
		bombTrails[GameGUIFSM.bombNumber].SetActive(false);
		if(fireExpSound)
		{
		}
		// The explosion is placed at the vehicle's current position but not parented, so it stays
		// put when the vehicle resets.
		bombExplodEffects[GameGUIFSM.bombNumber].transform.position = this.transform.position;
		bombExplodEffects[GameGUIFSM.bombNumber].SetActive(true);
		yield return new WaitForSeconds(.25f);
		
		bombExplodEffects[GameGUIFSM.bombNumber].gameObject.light.range = 30f;
		
		if(fireExpAftrSound)
		{
		}
	
		
		// The reset happens 1.25 seconds in, while the explosion still shows; its light drops to 0
		// after another 0.75 seconds and the effect hides at 2.25 seconds.
		ResetVehicle();
		
		
		
		yield return new WaitForSeconds(.75f);
		bombExplodEffects[GameGUIFSM.bombNumber].gameObject.light.range = 0f;
		yield return new WaitForSeconds(.25f);
		
		bombExplodEffects[GameGUIFSM.bombNumber].SetActive(false);
	}

	public void Explode()
	{
		StartMove = false;
		// ResetVehicle turns the collider back on.
		GetComponent<Collider>().enabled = false;
		Vector3 dir = Vector3.up;
		
		// The integer range excludes its upper bound, giving 1 or 2, so x is +1 or -1 with equal
		// odds; the impulse becomes (±1000, 150000, 5000).
		int rand = Random.Range(1,3);
		
		if(rand==1)
		{
			dir = new Vector3(1f,150f,5f);
		}
		else
		{
			dir = new Vector3(-1f,150f,5f);
		}
		
		Vector3 force = dir * 1000f;
		
		GetComponent<Rigidbody>().AddForce(force,ForceMode.Impulse);
		
		StartCoroutine(ResetAfterExplode());
		
	}
	
	public void Fall()
	{
		int rand = Random.Range(0,2);
		
		Vector3 pos = this.transform.position;
		// Lifts the vehicle 0.6 units and rolls it onto its side by setting z to -90 degrees,
		// keeping the other angles.
		pos.y +=.6f;
		Vector3 rot = this.transform.rotation.eulerAngles;
		rot.z = -90f;
		this.transform.position = pos;
		this.transform.rotation = Quaternion.Euler(rot);
	}

	enum side
	{
		None,
		Left,
		Right
	}

}
