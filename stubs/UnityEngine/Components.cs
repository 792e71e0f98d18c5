// A plain stand-in for the Unity engine: the built-in components, the UI and the scenes. Nothing
// is drawn, no collision is detected and a sound is a line on the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    /// <summary>
    /// Mass 1; each step gravity and the forces change the velocity, damping slows it and it
    /// moves the position. Contacts come from the host.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1f, linearDamping;
        public Vector2 linearVelocity;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            linearVelocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
        }

        public void AddForceX(float force, ForceMode2D mode = ForceMode2D.Force) => AddForce(new Vector2(force, 0), mode);

        internal void Step()
        {
            linearVelocity.y -= 9.81f * gravityScale * Time.deltaTime;
            linearVelocity *= 1f / (1f + Time.deltaTime * linearDamping);
            transform.position += (Vector3)(linearVelocity * Time.deltaTime);
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider : Component
    {
        public Vector3 center;
    }

    public class Animator : Behaviour
    {
        // Made on first use, so that the copies of a prefab never share it.
        Dictionary<string, bool> parameters;

        public void SetBool(string name, bool value) => (parameters ??= new())[name] = value;
        public void SetTrigger(string name) => SetBool(name, true);
        public bool GetBool(string name) => parameters != null && parameters.GetValueOrDefault(name);
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
    }

    public class Camera : Behaviour
    {
        public static Camera main => Host.objects.Where(o => o.Live).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c is not null);
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float maxValue = 1f, value;
    }

    public class RawImage : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public int buildIndex { get; internal set; }

        public override string ToString() => "Scene " + buildIndex;
    }

    public static class SceneManager
    {
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Host.Unload();
            Host.builder(sceneBuildIndex);
            active = new Scene { buildIndex = sceneBuildIndex };
            sceneLoaded?.Invoke(active, mode);
        }
    }
}
