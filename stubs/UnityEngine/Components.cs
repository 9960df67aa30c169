// A plain stand-in for the Unity engine, not Unity itself: the built-in components and assets that
// the game's scripts use, holding their values; animation, sound output and physics are not run.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Animator : Component
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetBool(string name, bool value) => parameters[name] = value;

        public void SetFloat(string name, float value) => parameters[name] = value;

        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;

        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) ? (float)value : 0;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, unlike in Unity, where it turns false once the clip
            // has finished.
            isPlaying = true;
            Debug.Log("Playing sound " + clip.name + " at " + transform.position);
        }

        public void Stop() => isPlaying = false;
    }

    public struct JointLimits
    {
        public float min, max;
    }

    public struct JointMotor
    {
        public float force, targetVelocity;
        public bool freeSpin;
    }

    public class HingeJoint : Component
    {
        public JointLimits limits;
        public JointMotor motor;
        public bool useMotor;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public Vector3 velocity;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int handle { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        // Drops the objects of the scene being left, and their Invokes; the example builds the new one.
        public static void LoadScene(string sceneName)
        {
            // Unlike in Unity, where the load finishes in the next frame, the old objects are
            // dropped at once, so code after the call finds none of them.
            GameObject.scene.Clear();
            Engine.invokes.Clear();
            active = new Scene { name = sceneName, handle = active.handle + 1 };
            Debug.Log("Loaded scene " + sceneName);
        }
    }
}
