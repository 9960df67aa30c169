// A stand-in for iTween, the tweening library that Elevator calls: only MoveTo on the y axis, at a
// set speed and linear, sending "oncomplete" to "oncompletetarget" on arrival.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	float targetY;
	float speed;
	bool arrived;
	string oncomplete;
	GameObject oncompletetarget;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) {
			hash [args [i]] = args [i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.targetY = (float)args ["y"];
		tween.speed = (float)args ["speed"];
		tween.oncomplete = (string)args ["oncomplete"];
		tween.oncompletetarget = (GameObject)args ["oncompletetarget"];
	}

	void Update ()
	{
		if (arrived) {
			return;
		}
		Vector3 position = transform.position;
		float step = speed * Time.deltaTime;
		arrived = Math.Abs (targetY - position.y) <= step;
		position.y = arrived ? targetY : position.y + Math.Sign (targetY - position.y) * step;
		transform.position = position;
		if (arrived) {
			oncompletetarget.SendMessage (oncomplete);
		}
	}
}
