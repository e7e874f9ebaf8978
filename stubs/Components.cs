// Stand-in for the Unity engine: the built-in components the scripts use. They hold their values;
// nothing is drawn or simulated. A sound that starts prints one line naming it.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public enum ForceMode
    {
        Impulse = 1
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode) { }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled box (rotation ignored) that the ray meets.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (BoxCollider box in EngineHost.LiveColliders())
            {
                Vector3 c = box.transform.position + box.center;
                float enter = 0f, exit = float.MaxValue;
                for (int axis = 0; axis < 3 && enter <= exit; axis++)
                {
                    float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis);
                    float min = Axis(c - box.size / 2f, axis) - o, max = Axis(c + box.size / 2f, axis) - o;
                    if (Math.Abs(d) < 1e-6f)
                    {
                        if (min > 0f || max < 0f) exit = -1f;
                        continue;
                    }
                    float t1 = min / d, t2 = max / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { collider = box, point = ray.origin + ray.direction * enter };
                }
            }
            return nearest < float.MaxValue;
        }

        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }

    /// <summary>A plain model: looks along +z and maps screen pixels to the plane in front of it at a fixed scale.</summary>
    public class Camera : Behaviour
    {
        const float UnitsPerPixel = 0.01f;
        public float fieldOfView = 60f;

        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3((p.x - Screen.width / 2f) * UnitsPerPixel, (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x / UnitsPerPixel + Screen.width / 2f, d.y / UnitsPerPixel + Screen.height / 2f, d.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), Vector3.forward);
    }

    public class Animation : Behaviour
    {
        string playing;
        string queued;

        public void Play(string animation)
        {
            playing = animation;
            queued = null;
        }

        public void PlayQueued(string animation) => queued = animation;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Play lasts until Stop; PlayOneShot keeps the source busy for the clip's length.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        bool playing;
        double busyUntil;

        public bool isPlaying => playing || EngineHost.time < busyUntil;

        public void Play()
        {
            playing = true;
            EngineHost.Print("[sound] " + (clip != null ? clip.name : name));
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot == null) return;
            busyUntil = Math.Max(busyUntil, EngineHost.time + oneShot.length);
            EngineHost.Print("[sound] " + oneShot.name);
        }

        public void Stop()
        {
            playing = false;
            busyUntil = 0;
        }
    }

    public class AudioListener : Behaviour { }

    public class ParticleSystem : Component
    {
        public float startLifetime { get; set; } = 1f;
    }

    public class Sprite : Object { }

    /// <summary>Off an Android phone the Java class cannot be loaded, so every call fails.</summary>
    public class AndroidJavaObject
    {
        public T Call<T>(string methodName, params object[] args) => throw new InvalidOperationException("no Java object on this platform");
        public void Call(string methodName, params object[] args) => throw new InvalidOperationException("no Java object on this platform");
        public T CallStatic<T>(string methodName, params object[] args) => throw new InvalidOperationException("no Java object on this platform");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            throw new InvalidOperationException("Java class " + className + " cannot be loaded: not running on Android");
        }
    }
}
