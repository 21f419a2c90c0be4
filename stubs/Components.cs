// Stand-in for the Unity engine: its built-in components, as holders that keep what they are told.
// Nothing is drawn, simulated or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1;
        public Vector2 velocity;
        public float angularVelocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public sealed class Collision2D
    {
        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName;
        public int sortingOrder;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1);
    }

    public sealed class Material
    {
        public Color color = new Color(1, 1, 1);
    }

    public sealed class TrailRenderer : Renderer
    {
        public float time;
        public Material material = new Material();
    }

    public sealed class ParticleSystem : Component
    {
        public Color startColor;
        public bool isPlaying;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();

        public string playedState { get; private set; }
        public IReadOnlyDictionary<string, bool> parameters => values;

        public void Play(string stateName) => playedState = stateName;
        /// <summary>
        /// This stub accepts and stores any name, whereas Unity's Animator warns about a parameter
        /// its controller does not define.
        /// </summary>
        public void SetBool(string name, bool value) => values[name] = value;
        /// <summary>
        /// The trigger stays true in this stub, whereas in Unity a trigger is reset once a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => values[name] = true;
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public AudioClip lastOneShot { get; private set; }

        public void Play()
        {
            isPlaying = true;
            isPaused = false;
        }

        public void Pause()
        {
            isPaused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying = isPlaying || isPaused;
            isPaused = false;
        }

        public void PlayOneShot(AudioClip oneShot) => lastOneShot = oneShot;
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float aspect = 16f / 9f;
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class GUIText : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public sealed class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text;
        public float outlineWidth;
    }

    public sealed class TextMeshProUGUI : TMP_Text
    {
    }

    public sealed class TextMeshPro : TMP_Text
    {
    }
}
