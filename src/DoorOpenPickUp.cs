/*
 * Drives a hinged door through its HingeJoint motor and toggles it each time PickUpItem is called.
 * Start sets the hinge limits for the swing direction and runs the motor toward the default state
 * chosen by ClosedByDefault. A door with RequiresKey set asks the shared KeysHolder for KeyID. On
 * the first keyed use the door starts opening 4 seconds later, through OpenDoorFinaly. That call
 * clears RequiresKey, so later uses toggle at once.
 */
using UnityEngine;

public class DoorOpenPickUp : MonoBehaviour
{
	GameObject playerObj;
	Transform myTransform;

	[Tooltip("Sound to play when picking up this item.")]
	public AudioClip openSound;
	[Tooltip("Sound to play when hunger is zero and item cannot be used.")]
	public AudioClip closeSound;

	public AudioClip DoorLockedSoundEffect;
	public AudioClip openWithKeySound;

	FPSPlayer FPSPlayerComponent;

	HingeJoint Joint;
	public bool Opened = false;
	public bool RequiresKey = false;
	public KeysHolder PlayerKeys; 


	public bool isClockwise=true;
	/// <summary>
	/// Sign applied to the motor velocity, so OpenDoorJOINT and CloseDoorJoint serve both swing
	/// directions unchanged.
	/// </summary>
	float invertValue = 1;//1 for cloak wise or -1 for anti clockwise  
	public int KeyID = -1;


	// Use this for initialization
	void Start () {

		myTransform = transform;
		playerObj = GameObject.FindGameObjectWithTag("Player");
		FPSPlayerComponent = playerObj.GetComponent<FPSPlayer>();



		PlayerKeys = GameObject.Find("KeysHolder").GetComponent<KeysHolder>();
		Joint = gameObject.GetComponent<HingeJoint>();
		JointLimits jl = Joint.limits;
		jl.min = 20;
		if(isClockwise)
		{
			// Clockwise doors rotate between -90 and 0 degrees; with invertValue 1 the open
			// velocity is -100, driving toward -90.
			jl.min = -90;
			jl.max = 0;
			invertValue= 1;
			
		}
		else 
		{
			// Anti-clockwise doors rotate between 0 and 90; the open velocity becomes -100 * -1 =
			// +100, driving toward 90.
			invertValue= -1;
			jl.min = 0;
			jl.max = 90;
		}
		Joint.limits = jl;
		if(ClosedByDefault)
		{

			Opened= false;
			CloseDoorJoint();

		}
		else 
		{

			Opened= true;
			OpenDoorJOINT();

		}

	}

	public bool ClosedByDefault = true;


	public void OpenDoorJOINT()
	{
		JointMotor jm = Joint.motor;
		jm.force = 1000;
		// The motor pushes with force 1000 until the hinge limit stops it, and stays enabled,
		// holding the door in place.
		jm.targetVelocity = -100 * invertValue;
		jm.freeSpin = false;
		Joint.motor  = jm;
		Joint.useMotor = true ;
	}
	public void CloseDoorJoint()
	{
		JointMotor jm = Joint.motor;
		jm.force = 1000;
		jm.targetVelocity = 100 * invertValue;
		jm.freeSpin = false;
		Joint.motor  = jm;
		Joint.useMotor = true ;

	}
	public void OpenDoorFinaly()
	{
		Opened = true;
		OpenDoorJOINT();
		
		Debug.Log("Opening Door");
		// Once cleared, the key check and the 4-second delay are skipped on every later use.
		RequiresKey = false;




	}
	public void PickUpItem ()
	{
		// Without the key only the locked sound plays, and Opened and the joint stay as they were.
		if(RequiresKey)
		{
			if(!PlayerKeys.SearchKeyID(KeyID))
			{
				
				PlayAudioAtPos.PlayClipAt(DoorLockedSoundEffect,myTransform.position, 0.75f, 1f, 1f, 1f, 500);
				
				return;
				
			}
		}
		
		if(Opened == false)
		{
			if(RequiresKey== false) 
			{

				OpenDoorFinaly ();

				PlayAudioAtPos.PlayClipAt(openSound, myTransform.position, 0.75f, 1f, 1f, 1f, 500);

			}
			else if(!IsInvoking("OpenDoorFinaly"))
			{
				Invoke("OpenDoorFinaly",4.0f);
				PlayAudioAtPos.PlayClipAt(openWithKeySound, myTransform.position, 0.75f, 1f, 1f, 1f, 500);

			}

			//open
		}
		else 
		{
			// Closing ignores RequiresKey, so an open door always closes on use.
			PlayAudioAtPos.PlayClipAt(closeSound, myTransform.position, 0.75f, 1f, 1f, 1f, 500);
			Opened = false;
			CloseDoorJoint();
			Debug.Log("Closing Door");
			
			//close
		}
	}
}
