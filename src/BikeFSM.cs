/*
 * Drives the player's bike: a state enum picks how FixedUpdate sets the rigidbody velocity, and
 * tilt input steers and rolls it within about 5.5 units of centre. Speeding lerps speed and camera
 * field of view toward their maximums, and the engine clip changes to match. A self-restarting
 * coroutine switches surfing on and off every SurfTime seconds and drives the animator's six
 * mutually exclusive flags. Hitting an obstacle switches to Jump, then a second coroutine sets
 * isCrashed, which stops all movement code, and ends the game through GameGUIFSM and the ad
 * manager.
 */
using UnityEngine;
using System.Collections;

public class BikeFSM : MonoBehaviour {
	
	#region Machine State
	public enum BikeState //<!state list
	{
		None, 
		Running,
		RightTurn,
		LeftTurn,
		Jump,
		PeelThrow,
		Death
	}
	/// <summary>
	/// None makes FixedUpdate skip all movement; Start leaves it through PlayRunningAnim, which
	/// always ends in Running.
	/// </summary>
	private BikeState _State = BikeState.None;
	#endregion // !mach state
	
	private bool isCrashed = false;
	public bool godTests = false;
	
	int m_BananasCount = 0;
	
	#region Sound
	public AudioClip engineSound;
	public AudioClip SpeedengineSound;
	public AudioClip crashSound;
	public AudioClip explosionSound;
	
	//particle system that executes on collision
	public GameObject explosion;
	
	public Animator loco;
	public GameObject Blast;
	public GameObject Bheem;
	
	public AdmofiUIManager adscript;
	
	private int bomb0Count = 0;
	
	private int bomb1Count = 0;
	
	private int bomb2Count = 0;
	
	private int bomb3Count = 0;
	
	private int bomb4Count = 0;
	
	#endregion
	
	#region Physics
	public float accelerationrotation = 20f;
	
	public float speed = 10.0f;
	public float maxSpeed = 7500.0f;
	public float acceleration = 10.0f;
	
	public float trackHeight = 2.98f;
	
	public float centerOnTrack = 50.0f;
	
	public float overTakeDistance = 40.0f;
	
	public float trackChangeSpeed = 10.0f;
	
	public float energyDrainRate = 1.0f;
	
	private int m_TrackNum = 2;
	
	Vector3 constantForwardVelocity = Vector3.zero;
	Vector3 constantTrackChangeVelocity = Vector3.zero;
	Vector3 totalVelocity = Vector3.zero;
	
	bool _jumping = false;
	bool speeding = false;
	bool surfing = false;
	
	/// <summary>
	/// Set while the throw animation plays; PlayRunningAnim refuses to switch the animator back to
	/// idle until PlaySetIdleAnim or PlaySetStandAnim clears it.
	/// </summary>
	bool OnThrowBug = false;
	
	float startSpeed = 100.0f;
	
	
	public int SurfTime = 10;
	#endregion
	#region Eventhandlers
	#region Properties
	public BikeState State
	{
		get { return _State; }
		set { _State = value; }
	}
	public int TrackNum
	{
		get { return m_TrackNum; }
		set { m_TrackNum = value; }
	}
	public int Bomb0Count
	{
		get { return this.bomb0Count; }
		set { bomb0Count = value; }
	}
	public int Bomb1Count
	{
		get { return this.bomb1Count; }
		set { bomb1Count = value; }
	}
	public int Bomb2Count
	{
		get { return this.bomb2Count; }
		set { bomb2Count = value; }
	}
	public int Bomb3Count
	{
		get { return this.bomb3Count; }
		set { bomb3Count = value; }
	}
	public int Bomb4Count
	{
		get { return this.bomb4Count; }
		set { bomb4Count = value; }
	}
	public int BananasCount
	{
		get { return m_BananasCount; }
		set { m_BananasCount = value; }
	}
	public bool Jumping
	{
		get { return _jumping; }
		set { _jumping = value; }
	}
	public bool Speeding
	{
		get { return speeding; }
		set { speeding = value; }
	}
	public bool Surfing
	{
		get { return surfing; }
		set { surfing = value; }
	}
	#endregion
	#region Methods
	// Use this for initialization
	void Start () {
		PlayRunningAnim();
		TrackNum = 2;
		// The inspector speed is kept as the cruising speed that FixedUpdate restores whenever
		// Speeding is off.
		startSpeed = speed;
		if (Blast != null)
		{
			Blast.SetActive(false);
		}
		if (engineSound!=null)
		{
			this.audio.clip = engineSound;
			this.audio.Play();
			this.audio.volume = 0.6f;
		}
		// Starts the surf on/off cycle, which keeps rescheduling itself for the life of the
		// object.
		StartCoroutine(CallSurf());
	}
	void FixedUpdate () {
		// After a crash the rigidbody is left to the restart coroutine, so no velocity or speed
		// changes are made here.
		if(isCrashed)
		{
			return;
		}

		Vector3 rot = this.transform.rotation.eulerAngles;
		Vector3 pos = this.transform.position;
		float camFOV = Camera.main.fieldOfView;
		//check the speeding bool
		if(Speeding)
		{
			// With acceleration 10 and a 0.02 s step, t is 0.2, so each step closes a fifth of the
			// gap to maxSpeed.
			speed = Mathf.Lerp(speed, maxSpeed, acceleration * Time.deltaTime);
			camFOV = Mathf.Lerp(camFOV, 60, 2.0f*Time.deltaTime);
			Camera.main.fieldOfView = camFOV;
			if(State != BikeState.Jump)
			{
				// The clip is swapped only when it differs, so Play does not restart the sound
				// every physics step; during Jump the current clip is left alone.
				if (SpeedengineSound!=null && this.audio.clip != SpeedengineSound)
				{
					this.audio.clip = SpeedengineSound;
					this.audio.Play();
					this.audio.volume = 1.0f;
				}	
			}
		}
		else
		{
			if(State != BikeState.Jump)
			{
				if (engineSound!=null && this.audio.clip != engineSound)
				{
					this.audio.clip = engineSound;
					this.audio.Play();
					this.audio.volume = 0.6f;
				}
			}
			// Dropping straight back to startSpeed ends a speed burst at once, while the field of
			// view below only shrinks by 2 degrees per second until it reaches 50.
			speed = startSpeed;
			if(camFOV > 50)
			{
				camFOV -= 2.0f*Time.deltaTime;
				Camera.main.fieldOfView = camFOV;
			}
			
		}
		this.transform.rotation = Quaternion.Euler(rot);
		this.transform.position = pos;

		switch(State)
		{
		case BikeState.None:
			break;
		case BikeState.Running:
			case BikeState.RightTurn:
			case BikeState.LeftTurn:
			//move foward
			constantForwardVelocity = Vector3.forward*speed;
			if (Mathf.Abs(this.transform.position.x) > 5.5f)
			{
				constantTrackChangeVelocity = Vector3.zero;
				Vector3 pos1 = this.transform.position;
				// The expression reduces to the sign of x divided by 10, so a bike at x 6 moves to
				// 5.9 this step and keeps being pulled inward by 0.1 per step while outside 5.5.
				pos1.x -= Mathf.Abs(this.transform.position.x)/( this.transform.position.x*10);
				this.transform.position = pos1;
			}
			else
			{
				// Sideways speed comes from the device tilt, so steering needs accelerometer
				// input; inside the 5.5 band there is no pull back to the centre.
				constantTrackChangeVelocity = Vector3.right * (Input.acceleration.x * trackChangeSpeed);
			}
			Vector3 rot2 = this.transform.rotation.eulerAngles;
			// The bike rolls opposite to the tilt by 1.2 times accelerationrotation, 24 degrees
			// per unit of tilt at the default 20.
			rot2.z = -(Input.acceleration.x * (accelerationrotation*1.2f));
			this.transform.rotation = Quaternion.Euler(rot2);
			//set && change to the total velocity
			totalVelocity = constantForwardVelocity + constantTrackChangeVelocity;
			// The velocity is scaled by deltaTime before being set, so speed acts as units per
			// second per second of step; at speed 100 and a 0.02 s step the bike moves at 2 units
			// per second.
			totalVelocity *= Time.deltaTime;
			this.rigidbody.velocity = totalVelocity;
				// Clearing the sideways part means steering only lasts while the tilt branch above
				// sets it again.
				constantTrackChangeVelocity = Vector3.zero;
		break;
		case BikeState.Jump:
			// A jump keeps moving forward and rises at a quarter of the forward rate, ignoring
			// tilt.
			constantForwardVelocity = new Vector3(0,0.25f,1) * (speed + 2.0f);
			this.rigidbody.velocity = constantForwardVelocity * Time.deltaTime;
		break;
		}
	}
	void Update()
	{

		if(!isCrashed)
		{
			// The bike grows by 0.1 on every axis each rendered frame while in Jump, until the
			// crash coroutine sets isCrashed.
			if(State == BikeState.Jump)
			{
				Vector3 newSca = this.transform.localScale;
				newSca.x += 0.1f;
				newSca.y += 0.1f;
				newSca.z += 0.1f;
				this.transform.localScale = newSca;
			}
		}
	}

	
	
	//anim funcs
	public void PlayRightMoveAnim()
	{
		if(loco != null)
		{
			// The turn methods change only State, which FixedUpdate treats like Running; no
			// animator flag is touched.
			if(State != BikeState.RightTurn)
			{
				loco.speed = 1;
				State = BikeState.RightTurn;
			}
		}
	}

	public void PlayLeftMoveAnim()
	{
		if(loco != null)
		{
			if(State != BikeState.LeftTurn)
			{
				loco.speed = 1;
				State = BikeState.LeftTurn;
			}
		}
	}
		
	public void PlayStandAnim()
	{
		if(loco != null)
		{
			// Each flag method first checks its own flag, so calling it every frame does not reset
			// the animator; when it acts it sets all six flags with only its own true.
			if(!loco.GetBool("OnStand"))
			{
			loco.speed = 1;
			loco.SetBool("OnIdle",false);
				loco.SetBool("OnBomb",false);
				loco.SetBool("OnStand",true);
				loco.SetBool("OnSurf",false);
				loco.SetBool("OnSit",false);
				loco.SetBool("OnSurfBomb",false);
			
			}
		}
	}
		
	public void PlaySurfAnim()
	{
		if(loco != null)
		{
			if(!loco.GetBool("OnSurf"))
			{
				loco.speed = 1;
				loco.SetBool("OnIdle",false);
				loco.SetBool("OnBomb",false);
				loco.SetBool("OnStand",false);
				loco.SetBool("OnSurf",true);
				loco.SetBool("OnSit",false);
				loco.SetBool("OnSurfBomb",false);
			}
		}
	}		
	/// <summary>
	/// Unlike the other flag methods this one leaves the animator speed unchanged.
	/// </summary>
	public void PlaySitAnim()
	{
		if(loco != null)
		{
			if(!loco.GetBool("OnSit"))
			{
				loco.SetBool("OnIdle",false);
				loco.SetBool("OnBomb",false);
				loco.SetBool("OnStand",false);
				loco.SetBool("OnSurf",false);
				loco.SetBool("OnSit",true);
				loco.SetBool("OnSurfBomb",false);
				}
		}
	}

	public void PlayRunningAnim()
	{
		if(loco != null)
		{
			// The switch to idle is refused during a throw or while surfing, but the assignment at
			// the end still puts the bike in Running.
			if(!OnThrowBug && !Surfing && !loco.GetBool("OnIdle"))
			{
				Debug.Log("Running");
				loco.speed = 1;
				loco.SetBool("OnIdle",true);
				loco.SetBool("OnBomb",false);
				loco.SetBool("OnStand",false);
				loco.SetBool("OnSurf",false);
				loco.SetBool("OnSit",false);
				loco.SetBool("OnSurfBomb",false);
				State = BikeState.Running;
			}
		}
		State = BikeState.Running;
	}

	public void PlaySetIdleAnim()
	{
		if(loco != null)
		{
			Debug.Log("here change");
			OnThrowBug = false;
		}
	}
	
	/// <summary>
	/// Despite its name this clears the throw flag and then selects the surf flag, not stand.
	/// </summary>
	public void PlaySetStandAnim()
	{
		if(loco != null)
		{
			Debug.Log("here change");
			OnThrowBug = false;
			if(!loco.GetBool("OnSurf"))
			{
				loco.SetBool("OnSurfBomb",false);
				loco.SetBool("OnIdle",false);
				loco.SetBool("OnBomb",false);
				loco.SetBool("OnStand",false);
				loco.SetBool("OnSurf",true);
				loco.SetBool("OnSit",false);			
			}
		}
	}

	public void PlayBananaThrowAnim()
	{
		if(loco != null)
		{
			if(!loco.GetBool("OnBomb"))
			{
				Debug.Log("Idle to throw");
				loco.speed = 1;
				loco.SetBool("OnIdle",false);
				loco.SetBool("OnBomb",true);
				loco.SetBool("OnStand",false);
				loco.SetBool("OnSurf",false);
				loco.SetBool("OnSit",false);
				loco.SetBool("OnSurfBomb",false);
				// Blocks PlayRunningAnim until one of the PlaySet methods clears the flag.
				OnThrowBug = true;
			}
		}
	}
		
	public void PlayBananaThrowStandAnim()
	{
		if(loco != null)
		{
			if(!loco.GetBool("OnSurfBomb"))
			{
				loco.speed = 1;
				loco.SetBool("OnIdle",false);
				loco.SetBool("OnBomb",false);
				loco.SetBool("OnStand",false);
				loco.SetBool("OnSurf",false);
				loco.SetBool("OnSit",false);
				loco.SetBool("OnSurfBomb",true);
			}
		}
	}
		
	/// <summary>
	/// Every SurfTime seconds surfing toggles: turning on plays stand then, after one second, surf;
	/// turning off plays sit then running, which now passes the surfing check.
	/// </summary>
	IEnumerator CallSurf()
	{
		yield return new WaitForSeconds(SurfTime);
		if(!surfing)
		{
			surfing = true;
			PlayStandAnim();
			yield return new WaitForSeconds(1.0f);
			PlaySurfAnim();
		}
		else
		{
			surfing = false;
			PlaySitAnim();
			yield return new WaitForSeconds(1.0f);
			PlayRunningAnim();
		}
		// Starting a new coroutine instead of looping keeps the cycle going; with SurfTime 10 a
		// full on-off round takes about 22 seconds.
		StartCoroutine(CallSurf());
	}	
		
	void OnCollisionEnter(Collision col)
	{		
		if (godTests)
			return;
		// Only objects on the obstacle layer count; all other collisions are ignored, and godTests
		// skips them all.
		if (col.gameObject.layer == LayerMask.NameToLayer("ObstacleLayer"))
		{
			Vehicle veh = col.gameObject.GetComponent<Vehicle>();
			veh.UpGoes = true;
			veh.ZombieIdleAnim();
			veh.ResetVehicleBombEffect();
			// Disabling the collider stops further hits from starting the crash again.
			this.transform.collider.enabled = false;
			if (crashSound!=null)
			{
				AudioSource.PlayClipAtPoint(crashSound, this.transform.position);
			}
		// Rotation is frozen so the -45 degree pitch set next stays while the Jump velocity
		// carries the bike up and forward.
		this.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX|
				RigidbodyConstraints.FreezeRotationY|
				RigidbodyConstraints.FreezeRotationZ;
			Vector3 rot1 = this.transform.rotation.eulerAngles;
			rot1.x = -45.0f;
			this.transform.rotation = Quaternion.Euler(rot1);
			State = BikeState.Jump;
			GameGUIFSM.Instance.ToggleUIElementsActions(false);
		StartCoroutine(GameRestart(col));
		}
	}
	
	/// <summary>
	/// Runs 1.2 seconds of crash flight, then freezes the bike, shows the blast for 2 seconds and
	/// hands over to the end-of-game UI and full-screen ad.
	/// </summary>
	IEnumerator GameRestart(Collision col)
	{
		this.audio.Stop();
		yield return new WaitForSeconds(1.2f);
		this.rigidbody.velocity = Vector3.zero;
		this.rigidbody.drag = 100.0f;
		// From here FixedUpdate and Update return early, so the zero velocity and high drag hold
		// the bike in place.
		isCrashed = true;
		if (Bheem!=null)
		{
			Bheem.SetActive(false);
		}
		if (explosionSound!=null)
		{
			AudioSource.PlayClipAtPoint(explosionSound, this.transform.position);
		}
	 if(Blast != null)
	{
		Blast.SetActive(true);
	}
	yield return new WaitForSeconds(2.0f);
	GameGUIFSM.Instance.OnGameEnd();
		
		adscript.ShowFullScreen();
		adscript.RequestFullScreen();
	if(Blast != null)
		{
			Blast.SetActive(false);
		}
	}

	private void ActivateBananaPower()
	{
		GameGUIFSM.Instance.AddBanana();
	}
	/// <summary>
	/// Any pickup currently grants a banana through the GUI.
	/// </summary>
	public void PickRandomAbility()
	{
			ActivateBananaPower();
	}
	#endregion
	#endregion
}
