/*
 * In-car button that sends the lift to FloorNo through ReachToFloor. The current floor's door
 * closes and the lift leaves 2.5 seconds later; presses during a trip are dropped. It also caches
 * the ElevatorDoor on ConnectedDoorGO, which LiftReached opens.
 */
using UnityEngine;

public class ElevatorGOButton : MonoBehaviour {
	
	public AudioClip pickupSound;
	Transform myTransform;
	public GameObject ConnectedElevatorGO;
	public GameObject ConnectedDoorGO;
	public GameplayController Controller;
	public int FloorNo = 0;
	public Elevator ConnectedElevator;
	public ElevatorDoor ConnectedElevatorDoor;
	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		Controller = FindObjectOfType<GameplayController>();
		ConnectedElevator = ConnectedElevatorGO.GetComponent<Elevator>();
		// ConnectedDoorGO must carry an ElevatorDoor; this door is separate from the per-floor
		// doors held in Elevator.FloorInfos.
		ConnectedElevatorDoor = ConnectedDoorGO.GetComponent<ElevatorDoor>();
		
	}
	public void LiftReached()
	{
		Debug.Log("Lift Did Arrived");
		ConnectedElevatorDoor.OpenDoor();
		
	}
	void PickUpItem (GameObject user)
	{
		
		
		Debug.Log("Elevator Call Back");
		if (pickupSound){
			PlayAudioAtPos.PlayClipAt(pickupSound, myTransform.position, 0.75f, 1f, 1f, 1f, 500);
		}
		
		// Unlike ElevatorCallButton, this path closes the door of the floor being left before
		// moving.
		ConnectedElevator.ReachToFloor(FloorNo);
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
