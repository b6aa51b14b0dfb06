// Stand-in for Unity's object model: Object, GameObject, Component, Transform, MonoBehaviour and the
// physics and audio components that the game's scripts touch. No physics is simulated: the values
// stay as they are set, and host/ delivers collisions and triggers. Sound is a printed line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject go) go.kept = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, kept;
        bool activeSelf = true;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        // Runs only while it and all its parents are active and none is destroyed.
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool gone
        {
            get { return destroyed || transform.parent != null && transform.parent.gameObject.gone; }
        }

        public bool active
        {
            get { return activeSelf; }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }

        // Calls the method of that name, public or not, on every component of this object.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
                received |= Engine.Call(component, methodName, value, out _);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public void SendMessage(string methodName, object value = null)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform root { get { return parent == null ? this : parent.root; } }
        public int childCount { get { return children.Count; } }

        // Degrees, as Quaternion.Euler takes them.
        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = rotation;
                double d = 180 / Math.PI;
                return new Vector3((float)(Math.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1)) * d),
                    (float)(Math.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y)) * d),
                    (float)(Math.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z)) * d));
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
        public float drag;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
    }

    public class WheelCollider : Collider
    {
        public float rpm;
        public float motorTorque;
        public float steerAngle;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public bool loop;
        public AudioClip clip;
        public bool playOnAwake;
        public float volume = 1;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Say("play", clip);
        }

        public void Stop()
        {
            isPlaying = false;
            Say("stop", clip);
        }

        public void Pause()
        {
            isPlaying = false;
            Say("pause", clip);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            Say("play once", clip);
        }

        static void Say(string what, AudioClip clip)
        {
            Console.WriteLine("sound: " + what + " " + (clip == null ? "nothing" : clip.name));
        }
    }
}
