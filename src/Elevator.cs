/*
 * Moves a lift vertically between floor stop points with iTween and opens that floor's door when
 * it arrives. Target doubles as a busy flag. It is set when a trip starts and cleared by
 * OpenCurrentFloorElevatorDoor, the tween's oncomplete callback. Requests made while it is set are
 * dropped. ReachToFloor closes the current floor's door and starts moving 2.5 seconds later;
 * GoToFloor moves at once without closing anything.
 */
using UnityEngine;
using System;

[Serializable]
public class ElevatorFloorInfo
	{
		public Transform LiftStopPoint;
		public ElevatorDoor ConnectedElevatorDoor;
	}

public class Elevator : MonoBehaviour {

	/// <summary>
	/// Indexed by the floor number passed to ReachToFloor and GoToFloor; each entry needs both a
	/// stop point and a door.
	/// </summary>
	public ElevatorFloorInfo[] FloorInfos;
	public GameObject Target;
	public int CurrentFloorIndex;

	// Use this for initialization
	void Start () {
		
	}
	public void CloseCurrentFloorElevatorDoor()
	{
		FloorInfos[CurrentFloorIndex].ConnectedElevatorDoor.CloseDoor();
		
	}
	
	public void OpenCurrentFloorElevatorDoor()
	{
		Debug.Log("Lift Did Arrived");
		// Clearing Target here is what lets the next floor request through.
		Target = null;
		FloorInfos[CurrentFloorIndex].ConnectedElevatorDoor.OpenDoor();
		
	}
	public void ReachToFloorFinally()
	{
		Debug.Log("GO TO FLOOR " + Target.name);
		// Only y is tweened, so x and z stay put; at speed 1 the trip time equals the height
		// difference, e.g. 6 units take 6 seconds.
		iTween.MoveTo(gameObject,
		              iTween.Hash("y",FloorInfos[CurrentFloorIndex].LiftStopPoint.position.y,
		            "speed",1f,
		             "easeType",iTween.EaseType.linear,
		             "oncomplete","OpenCurrentFloorElevatorDoor",
		             "oncompletetarget",gameObject
		             
		             )
		              );
	}
	public void ReachToFloor(int i)
	{
		if(Target != null)
		{
			Debug.Log("Already Going to Floor");
			return;
		}
		// Runs before CurrentFloorIndex changes, so the door closed is the one on the floor being
		// left.
		CloseCurrentFloorElevatorDoor();
		CurrentFloorIndex = i;
		Target = FloorInfos[i].LiftStopPoint.gameObject;
		// The delayed call reads CurrentFloorIndex and Target when it runs; the Target check above
		// blocks new requests during the wait.
		Invoke("ReachToFloorFinally",2.5f);
	}
	public void GoToFloor(int i)
	{
		if(Target != null)
		{
			Debug.Log("Already Going to Floor");
			return;
		}
		CurrentFloorIndex = i;
		Target = FloorInfos[i].LiftStopPoint.gameObject;
		Debug.Log("GO TO FLOOR " + Target.name);
		iTween.MoveTo(gameObject,
		              iTween.Hash("y",FloorInfos[i].LiftStopPoint.position.y,
		            "speed",1f,
		             "easeType",iTween.EaseType.linear,
		             "oncomplete","OpenCurrentFloorElevatorDoor",
		             "oncompletetarget",gameObject
		             
		             )
		              );
		
	}
	// Update is called once per frame
	void Update () {
		
	}
}
