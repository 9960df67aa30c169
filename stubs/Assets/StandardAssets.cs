// Stand-ins for Unity's Standard Assets that GameplayController sets: only the fields it sets. The
// camera's and the character's motion are the engine's part and are not run here.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : MonoBehaviour
	{
		public float distance = 10.0f;
	}
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class ThirdPersonCharacter : MonoBehaviour
	{
		public bool isPhysicsMovementDependentOnAnimator = true;
	}
}
