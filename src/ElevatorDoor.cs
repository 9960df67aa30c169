using UnityEngine;

public class ElevatorDoor : MonoBehaviour {
	public Animator Anim;

	// Use this for initialization
	void Start () {
		Anim = GetComponent<Animator>();
	}
	/// <summary>
	/// The Animator controller needs a bool parameter named "Open".
	/// </summary>
	public void OpenDoor()
	{
		Anim.SetBool("Open",true);
	}
	public void CloseDoor()
	{
		Anim.SetBool("Open",false);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
