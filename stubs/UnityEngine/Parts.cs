// A stand-in for the Unity engine: the components the scripts use (body, collider, animator, audio,
// UI and navigation); they keep their state and make no sound or picture.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 position => transform.position;
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    /// <summary>A sphere of the given radius around its object's place.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>A blank clip: music and sounds have no data here.</summary>
    public class AudioClip : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke()
            {
                foreach (Action call in listeners.ToList()) Engine.Guard(call);
            }
        }
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        float amount;
        public float value
        {
            get => amount;
            set => amount = Math.Clamp(value, 0f, 1f);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        public bool isStopped;

        /// <summary>Unless stopped, walks straight over flat ground toward the destination, speed units a second.</summary>
        internal void Walk()
        {
            if (isStopped) return;
            Vector3 from = transform.position;
            Vector3 to = new Vector3(destination.x, from.y, destination.z);
            float step = speed * Time.deltaTime;
            Vector3 place = Vector3.Distance(from, to) <= step ? to : from + (to - from).normalized * step;
            place.y = destination.y;
            transform.position = place;
        }
    }
}
