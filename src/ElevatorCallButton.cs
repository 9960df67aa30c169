/*
 * Calls the lift to this button's floor: PickUpItem plays the optional sound and calls
 * GoToFloor(FloorNo) on the Elevator. That call moves the lift immediately, leaves the current
 * door as it is, and ignores the press while a trip is running.
 */
using UnityEngine;

public class ElevatorCallButton : MonoBehaviour {
	
	public AudioClip pickupSound;
	Transform myTransform;
	public GameObject ConnectedElevatorGO;
	public GameplayController Controller;
	public int FloorNo = 0;
	public Elevator ConnectedElevator;
	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		Controller = FindObjectOfType<GameplayController>();
		// ConnectedElevatorGO must carry an Elevator component; it is looked up once here and used
		// on every press.
		ConnectedElevator = ConnectedElevatorGO.GetComponent<Elevator>();
		
	}

	void PickUpItem (GameObject user)
	{
		
	
		Debug.Log("Elevator Call Back");
		if (pickupSound){
			PlayAudioAtPos.PlayClipAt(pickupSound, myTransform.position, 0.75f, 1f, 1f, 1f, 500);
		}
		
		ConnectedElevator.GoToFloor(FloorNo);

		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
