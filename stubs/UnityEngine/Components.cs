// Stand-in for Unity's audio, animation, 2D physics and sprite components, not the engine: they
// keep the values the scripts set, for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;

        /// <summary>
        /// The clips played on this source, in order.
        /// </summary>
        public List<AudioClip> played { get; } = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out bool value) && value;
        }
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public sealed class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }
}
