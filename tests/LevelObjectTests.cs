/*
 * Tests level objects in the level 0 Gameplay scene once its start canvas is closed: hinged doors,
 * a key lock, the elevator's call and GO buttons, and a guard's animator. Each test finds objects
 * by name or type and triggers them with Use, which sends PickUpItem with the Player object. It
 * then advances the clock with Scenes.Play and checks hinge, animator, sound and position state.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class LevelObjectTests : SceneTest
{
	[Fact]
	public void ClockwiseDoorOpensAndClosesThroughItsHingeMotor ()
	{
		Begin (Gameplay (0));
		DoorOpenPickUp door = GameObject.Find ("Door").GetComponent<DoorOpenPickUp> ();
		HingeJoint hinge = door.GetComponent<HingeJoint> ();
		// Before any use the motor velocity is +100; opening flips it to -100 and closing restores
		// +100.
		Assert.Equal (-90, hinge.limits.min);
		Assert.Equal (0, hinge.limits.max);
		Assert.Equal (100, hinge.motor.targetVelocity);

		Use ("Door");
		Assert.True (door.Opened && hinge.useMotor);
		Assert.Equal (-100, hinge.motor.targetVelocity);
		// LastSound reads the clip name of the last AudioSource found, so it shows the latest
		// action's sound.
		Assert.Equal ("DoorOpen", LastSound ());
		Use ("Door");
		Assert.False (door.Opened);
		Assert.Equal (100, hinge.motor.targetVelocity);
		Assert.Equal ("DoorClose", LastSound ());
	}

	[Fact]
	public void LockedDoorOpens4sAfterUseWithTheKeyAndStaysUnlocked ()
	{
		Begin (Gameplay (0));
		DoorOpenPickUp door = GameObject.Find ("LockedDoor").GetComponent<DoorOpenPickUp> ();
		HingeJoint hinge = door.GetComponent<HingeJoint> ();
		KeysHolder keys = GameObject.Find ("KeysHolder").GetComponent<KeysHolder> ();
		// This door's limits are 0 to 90, so opening drives the motor at +100 (checked below), the
		// opposite sign to the clockwise door.
		Assert.Equal (0, hinge.limits.min);
		Assert.Equal (90, hinge.limits.max);

		Use ("LockedDoor");
		Assert.Equal ("DoorLocked", LastSound ());
		// Without a key the use only plays DoorLocked, and the door is still shut five seconds
		// later.
		Scenes.Play (5);
		Assert.False (door.Opened);

		// With key id 7 in the holder, the next use unlocks the door.
		keys.KeyIDs = new[] { 7 };
		Use ("LockedDoor");
		Assert.Equal ("DoorUnlock", LastSound ());
		// The door opens 4 s after unlocking: it is shut at 3.5 s and open by 4.5 s.
		Scenes.Play (3.5f);
		Assert.False (door.Opened);
		Scenes.Play (1);
		Assert.True (door.Opened);
		Assert.Equal (100, hinge.motor.targetVelocity);

		// After the keys are cleared the door still closes on use, so the unlock persists.
		keys.KeyIDs = new int[0];
		Use ("LockedDoor");
		Assert.False (door.Opened);
		Assert.Equal ("DoorClose", LastSound ());
	}

	[Fact]
	public void CallButtonSendsTheLiftStraightToItsFloor ()
	{
		Begin (Gameplay (0));
		Elevator lift = Object.FindObjectOfType<Elevator> ();
		// After 1 s the lift has risen to y 1, to three decimals, and the floor 1 door is still
		// shut. Once GO is pressed and 5.5 s more pass, the lift stands at floor 1 (y 6) with that
		// door open.
		Use ("LiftCallButton1");
		Scenes.Play (1);
		Assert.Equal (1, lift.transform.position.y, 3);
		Assert.False (lift.FloorInfos [1].ConnectedElevatorDoor.Anim.GetBool ("Open"));
		Use ("LiftGOButton0");
		Scenes.Play (5.5f);
		Assert.Equal (6, lift.transform.position.y);
		Assert.Equal (1, lift.CurrentFloorIndex);
		Assert.True (lift.FloorInfos [1].ConnectedElevatorDoor.Anim.GetBool ("Open"));
	}

	[Fact]
	public void GOButtonClosesTheDoorAndLeaves2Point5sLater ()
	{
		Begin (Gameplay (0));
		Elevator lift = Object.FindObjectOfType<Elevator> ();
		// This places the lift at floor 1 and opens its door directly, skipping the trip.
		lift.transform.position = lift.FloorInfos [1].LiftStopPoint.position;
		lift.CurrentFloorIndex = 1;
		lift.OpenCurrentFloorElevatorDoor ();
		Use ("LiftGOButton0");
		Assert.False (lift.FloorInfos [1].ConnectedElevatorDoor.Anim.GetBool ("Open"));

		// The lift is still at y 6 after 2 s. By 4 s it has started down to between 4 and 5.5, and
		// by 10 s it has reached the ground at y 0.
		Scenes.Play (2);
		Assert.Equal (6, lift.transform.position.y);
		Scenes.Play (2);
		Assert.InRange (lift.transform.position.y, 4, 5.5f);
		Scenes.Play (6);
		Assert.Equal (0, lift.transform.position.y);
		ElevatorDoor groundDoor = lift.FloorInfos [0].ConnectedElevatorDoor;
		Assert.True (groundDoor.Anim.GetBool ("Open"));

		// After a manual CloseDoor, LiftReached leaves the ground door reading open.
		groundDoor.CloseDoor ();
		Object.FindObjectOfType<ElevatorGOButton> ().LiftReached ();
		Assert.True (groundDoor.Anim.GetBool ("Open"));
	}

	[Fact]
	public void NpcSpeedFollowsItsAgentAndAttackIsSet ()
	{
		Begin (Gameplay (0));
		GameObject guard = GameObject.Find ("Guard");
		Animator anim = guard.GetComponent<Animator> ();
		// The agent velocity (3, 0, 4) has magnitude 5, which Speed shows after half a second.
		guard.GetComponent<NavMeshAgent> ().velocity = new Vector3 (3, 0, 4);
		Scenes.Play (0.5f);
		Assert.Equal (5, anim.GetFloat ("Speed"));
		// The Attack bool is set at once, without playing a frame.
		guard.GetComponent<AnimationController> ().SetisAttacking (true);
		Assert.True (anim.GetBool ("Attack"));
	}
}
