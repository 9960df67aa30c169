// Stand-ins for the first-person kit's scripts that the game calls: the player's hunger, a
// character's death flag, and a clip played at a position.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public float hungerPoints;

	public void UpdateHunger (float hunger)
	{
		hungerPoints = hunger;
		Debug.Log ("Hunger is " + hungerPoints);
	}
}

public class CharacterDamage : MonoBehaviour
{
	public bool isDead;
}

public class PlayAudioAtPos
{
	// Plays the clip from a new AudioSource at that position; the engine here has no volume, blend,
	// rolloff or pitch.
	public static AudioSource PlayClipAt (AudioClip clip, Vector3 position, float volume, float blend, float rolloff, float pitch, float minDistance)
	{
		GameObject sound = new GameObject ("One shot audio");
		sound.transform.position = position;
		AudioSource source = sound.AddComponent<AudioSource> ();
		source.clip = clip;
		source.Play ();
		return source;
	}
}
