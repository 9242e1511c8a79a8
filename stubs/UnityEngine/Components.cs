// Stand-in for the Unity engine (UnityEngine): the built-in components and assets that the game's
// scripts use (camera, animation, audio, rendering, text mesh, particles) and a plain physics step:
// rigid bodies under gravity and sphere colliders that report overlaps as trigger or collision.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>
        /// The first enabled camera on an active object tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }
    }

    public class Animator : Behaviour { }

    public class Animation : Behaviour
    {
        public string lastPlayed;
        public bool Play(string animationName) { lastPlayed = animationName; return true; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class PhysicMaterial : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material materialField;
        public Material material { get { return materialField ?? (materialField = new Material()); } set { materialField = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class ParticleSystem : Component { }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    /// <summary>
    /// A body that moves under gravity unless kinematic; a kinematic body is at rest.
    /// </summary>
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        bool kinematic;

        public bool isKinematic
        {
            get { return kinematic; }
            set { kinematic = value; if (value) { velocity = Vector3.zero; angularVelocity = Vector3.zero; } }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (kinematic) return;
            switch (mode)
            {
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
                case ForceMode.Force: velocity += force * Time.fixedDeltaTime / mass; break;
                default: velocity += force * Time.fixedDeltaTime; break;
            }
        }

        public void AddTorque(Vector3 torque) { if (!kinematic) angularVelocity += torque * Time.fixedDeltaTime / mass; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
    }

    /// <summary>
    /// The physics step: moves the bodies, then reports each new overlap of two sphere colliders
    /// (one of them on a body) once: OnTriggerEnter when either is a trigger, else OnCollisionEnter
    /// when a body is moving under physics. Bodies pass through each other; nothing bounces.
    /// </summary>
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static void Step(float dt, HashSet<(Collider, Collider)> contacts)
        {
            var active = Object.FindObjectsOfType<SphereCollider>().Where(c => c.enabled).ToList();
            foreach (var body in Object.FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic))
            {
                if (body.useGravity) body.velocity += gravity * dt;
                body.transform.position += body.velocity * dt;
            }
            for (int i = 0; i < active.Count; i++)
                for (int j = i + 1; j < active.Count; j++)
                {
                    SphereCollider a = active[i], b = active[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (a.gameObject == b.gameObject || (ra == null && rb == null)) continue;
                    bool overlap = Vector3.Distance(a.transform.position, b.transform.position) < a.WorldRadius + b.WorldRadius;
                    var pair = (a as Collider, b as Collider);
                    if (!overlap) { contacts.Remove(pair); continue; }
                    if (!contacts.Add(pair)) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.SendMessage("OnTriggerEnter", b);
                        b.gameObject.SendMessage("OnTriggerEnter", a);
                    }
                    else if ((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic))
                    {
                        a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b });
                        b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a });
                    }
                }
            contacts.RemoveWhere(p => !active.Contains(p.Item1) || !active.Contains(p.Item2));
        }
    }
}
