// Stand-in for the Unity engine: only what the scripts call, with Engine as the host's frame loop and physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x; this.y = y; this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 down => new Vector3(0, -1, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public float this[int i] => i == 0 ? x : i == 1 ? y : z;
    public float magnitude => ((N.Vector3)this).Length();
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
    public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
    public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
    public static Vector3 operator -(Vector3 a) => -(N.Vector3)a;
    public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;
    public static Vector3 operator *(float d, Vector3 a) => (N.Vector3)a * d;
    public static Vector3 operator /(Vector3 a, float d) => (N.Vector3)a / d;
}

public struct Quaternion
{
    public float x, y, z, w;

    public static Quaternion identity => new Quaternion { w = 1f };
    public static implicit operator N.Quaternion(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
    public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
    public static Quaternion operator *(Quaternion a, Quaternion b) => (N.Quaternion)a * (N.Quaternion)b;
    public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q);
    public static Quaternion Inverse(Quaternion q) => N.Quaternion.Inverse(q);

    public static Quaternion Euler(float x, float y, float z)
    {
        const float rad = MathF.PI / 180f;
        return N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad);
    }

    public static Quaternion FromToRotation(Vector3 from, Vector3 to)
    {
        Vector3 a = from.normalized;
        Vector3 axis = N.Vector3.Cross(a, to.normalized);
        float w = 1f + N.Vector3.Dot(a, to.normalized);
        if (w < 1e-6f)
        {
            axis = N.Vector3.Cross(a, Math.Abs(a.x) < .9f ? Vector3.right : Vector3.up);
            w = 0f;
        }
        return N.Quaternion.Normalize(new N.Quaternion(axis, w));
    }
}

public struct Color
{
    public float r, g, b, a;
    public static Color red => new Color { r = 1f, a = 1f };
}

public enum KeyCode { J, K }
public enum WrapMode { Default, Once, Loop }
public enum PlayMode { StopSameLayer, StopAll }

public static class Time
{
    public static float deltaTime, time, timeScale = 1f;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
    /// <summary>
    /// Draws nothing in this stub; Unity shows the ray in the Scene view.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

public static class Gizmos
{
    public static readonly List<(Vector3 from, Vector3 to)> lines = new();
    public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to));
}

public static class Input
{
    static HashSet<KeyCode> pressed = new(), released = new();
    static HashSet<KeyCode> down = new(), up = new();

    public static void Press(KeyCode key) => pressed.Add(key);
    public static void Release(KeyCode key) => released.Add(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetKeyUp(KeyCode key) => up.Contains(key);

    internal static void NextFrame()
    {
        (down, pressed, up, released) = (pressed, new(), released, new());
    }
}

public class WaitForSeconds
{
    public readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Object
{
    internal bool destroyed;

    public static implicit operator bool(Object o) => o != null && !o.destroyed;

    /// <summary>
    /// The clone's components get Awake and Start only at the next Engine.Tick, while Unity runs
    /// Awake inside Instantiate. Components are copied shallowly, so fields pointing into the
    /// original hierarchy still point there; Unity remaps them to the clone.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject clone = Clone(original, null);
        clone.name += "(Clone)";
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        return clone;
    }

    static GameObject Clone(GameObject original, Transform parent)
    {
        GameObject clone = new GameObject(original.name) { tag = original.tag };
        clone.SetActive(original.activeSelf);
        clone.transform.parent = parent;
        clone.transform.localPosition = original.transform.localPosition;
        clone.transform.localRotation = original.transform.localRotation;
        foreach (Component c in original.components.Skip(1))
            clone.Attach(c.Copy());
        foreach (Transform child in original.transform.children.ToList())
            Clone(child.gameObject, clone.transform);
        return clone;
    }

    public static void Destroy(GameObject obj, float t = 0f) => Engine.destroys.Add((obj, Time.time + t));
}

public class GameObject : Object
{
    /// <summary>
    /// Any tag string is accepted here; Unity throws when a tag is not defined in the project.
    /// </summary>
    public string name, tag = "Untagged";
    bool active = true;
    internal readonly List<Component> components = new();

    public GameObject(string name = "GameObject")
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform { get; }
    public bool activeSelf => active;
    public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => active = value;
    public bool CompareTag(string tag) => this.tag == tag;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Awake waits for the next Engine.Tick in this stub, unlike Unity, which calls it inside
    /// AddComponent on an active object.
    /// </summary>
    public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

    internal Component Attach(Component c)
    {
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    public void SendMessage(string methodName) => SendMessage(methodName, transform.parent);
    public void SendMessageUpwards(string methodName) => SendMessage(methodName, null);

    void SendMessage(string methodName, Transform above)
    {
        bool received = false;
        for (Transform t = transform; t != above; t = t.parent)
            received |= Engine.Message(t.gameObject, methodName);
        if (!received)
            Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }

    public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
}

public class Component : Object
{
    internal bool awoken, started;

    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public string tag => gameObject.tag;
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T[] GetComponentsInChildren<T>() =>
        transform.Tree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

    internal Component Copy()
    {
        Component c = (Component)MemberwiseClone();
        c.awoken = c.started = false;
        return c;
    }
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    Transform parentTransform;
    internal readonly List<Transform> children = new();

    public Transform parent
    {
        get => parentTransform;
        set
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = p;
            rotation = r;
        }
    }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;
    public void Translate(Vector3 translation) => position += rotation * translation;
    public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
    public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    public Transform GetChild(int index) => children[index];
    public Transform FindChild(string name) => children.Find(c => c.name == name);
    internal IEnumerable<Transform> Tree() => children.SelectMany(c => c.Tree()).Prepend(this);
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
}

public class Material : Object
{
}

public class SkinnedMeshRenderer : Component
{
    public Material material;
}

public class Rigidbody : Component
{
    public bool useGravity = true;
    public float mass = 1f, drag, angularDrag = .05f;
}

public class AnimationState
{
    public float speed = 1f, time, length = 1f;
}

public class Animation : Behaviour
{
    readonly Dictionary<string, AnimationState> states = new();
    string playing;
    public WrapMode wrapMode;

    public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();
    public bool IsPlaying(string name) => playing == name;
    /// <summary>
    /// Switches at once with no blend and ignores fadeLength and mode; Unity fades over fadeLength
    /// seconds.
    /// </summary>
    public void CrossFade(string animation, float fadeLength = .3f, PlayMode mode = PlayMode.StopSameLayer) => Play(animation);

    /// <summary>
    /// Accepts any name and always returns true, and IsPlaying stays true until another clip plays.
    /// Unity returns false for a missing clip, and its IsPlaying turns false when a non-looping
    /// clip ends.
    /// </summary>
    public bool Play(string animation)
    {
        playing = animation;
        return true;
    }
}

public class Animator : Behaviour
{
    public bool applyRootMotion;
    public string state;
    public void Play(string stateName) => state = stateName;
}

public class Collider : Behaviour
{
    public bool isTrigger;
    public Vector3 size = new Vector3(1f, 1f, 1f);
}

public class BoxCollider : Collider
{
}

public class CharacterController : Collider
{
    public bool isGrounded;
    /// <summary>
    /// Moves with no collision at all; Unity's CharacterController stops and slides against
    /// colliders.
    /// </summary>
    public void Move(Vector3 motion) => transform.position += motion;
}

public struct ContactPoint
{
    public Vector3 point, normal;
}

public class Collision
{
    public Collider collider;
    public ContactPoint[] contacts;
}

public struct RaycastHit
{
    public Collider collider;
    public float distance;
    public Transform transform => collider.transform;
}

public static class Physics
{
    internal static HashSet<(Collider, Collider)> touching = new();

    static List<Collider> Colliders() => Engine.Live().OfType<Collider>().Where(c => c.enabled).ToList();

    /// <summary>
    /// Tests axis-aligned boxes centred on position and ignores rotation and scale; Unity uses the
    /// rotated box.
    /// </summary>
    static bool Overlap(Collider a, Collider b)
    {
        Vector3 d = a.transform.position - b.transform.position;
        for (int i = 0; i < 3; i++)
            if (Math.Abs(d[i]) >= (a.size[i] + b.size[i]) / 2f)
                return false;
        return true;
    }

    static void Collide(Collider self, Collider other)
    {
        Vector3 point = (self.transform.position + other.transform.position) / 2f;
        Vector3 normal = (self.transform.position - other.transform.position).normalized;
        Engine.Message(self.gameObject, "OnCollisionEnter", new Collision { collider = other, contacts = new[] { new ContactPoint { point = point, normal = normal } } });
    }

    /// <summary>
    /// Any two enabled colliders exchange messages here with no Rigidbody, and there is no
    /// OnCollisionStay or OnCollisionExit. Unity needs a Rigidbody on one of the pair and sends
    /// those messages too.
    /// </summary>
    internal static void Step()
    {
        List<Collider> colliders = Colliders();
        HashSet<(Collider, Collider)> now = new();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider a = colliders[i], b = colliders[j];
                if (!Overlap(a, b))
                    continue;
                now.Add((a, b));
                bool was = touching.Contains((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    string message = was ? "OnTriggerStay" : "OnTriggerEnter";
                    Engine.Message(a.gameObject, message, b);
                    Engine.Message(b.gameObject, message, a);
                }
                else if (!was)
                {
                    Collide(a, b);
                    Collide(b, a);
                }
            }
        foreach ((Collider a, Collider b) in touching)
            if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && colliders.Contains(a) && colliders.Contains(b))
            {
                Engine.Message(a.gameObject, "OnTriggerExit", b);
                Engine.Message(b.gameObject, "OnTriggerExit", a);
            }
        touching = now;
    }

    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        direction = direction.normalized;
        hitInfo = new RaycastHit { distance = float.MaxValue };
        foreach (Collider c in Colliders())
        {
            Vector3 min = c.transform.position - c.size / 2f, max = c.transform.position + c.size / 2f;
            float near = 0f, far = float.MaxValue;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                inside &= origin[i] > min[i] && origin[i] < max[i];
                if (Math.Abs(direction[i]) < 1e-6f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i])
                        far = -1f;
                    continue;
                }
                float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (!inside && near <= far && near <= maxDistance && near < hitInfo.distance)
                hitInfo = new RaycastHit { collider = c, distance = near };
        }
        return hitInfo.collider != null;
    }
}

public static class Engine
{
    public static readonly List<GameObject> objects = new();
    internal static readonly List<(GameObject obj, float at)> destroys = new();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new();

    internal static List<Component> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
    static bool Enabled(Component c) => c.gameObject.activeInHierarchy && !(c is Behaviour b && !b.enabled);

    public static void Tick()
    {
        Time.deltaTime = .02f * Time.timeScale;
        Time.time += Time.deltaTime;
        Input.NextFrame();
        foreach (Component c in Live().Where(c => !c.awoken))
        {
            c.awoken = true;
            Call(c, "Awake");
        }
        foreach (Component c in Live().Where(c => !c.started && Enabled(c)))
        {
            c.started = true;
            Call(c, "Start");
        }
        // Sent once every tick, even with timeScale 0; Unity skips FixedUpdate while time is
        // stopped.
        Send("FixedUpdate");
        Physics.Step();
        Send("Update");
        // A coroutine started earlier in this tick with a null or zero wait resumes in this loop
        // already; Unity resumes a yield null in the next frame.
        foreach (var r in routines.ToList())
        {
            if (!r.owner.gameObject.activeInHierarchy)
                routines.Remove(r);
            else if (Time.time >= r.at)
            {
                routines.Remove(r);
                Run(r.owner, r.routine);
            }
        }
        Send("LateUpdate");
        // No OnDestroy is sent here, unlike Unity, which calls it on the destroyed object's
        // scripts.
        foreach (var d in destroys.Where(d => Time.time >= d.at).ToList())
        {
            destroys.Remove(d);
            foreach (Transform t in d.obj.transform.Tree())
            {
                objects.Remove(t.gameObject);
                t.gameObject.destroyed = true;
            }
            d.obj.transform.parent?.children.Remove(d.obj.transform);
        }
    }

    public static void DrawGizmos() => Send("OnDrawGizmos");

    public static void Reset()
    {
        objects.Clear();
        destroys.Clear();
        routines.Clear();
        Physics.touching.Clear();
        Gizmos.lines.Clear();
        Time.time = 0f;
        Time.timeScale = 1f;
    }

    static void Send(string message)
    {
        foreach (Component c in Live())
            if (Enabled(c))
                Call(c, message);
    }

    internal static bool Message(GameObject obj, string message, params object[] args)
    {
        bool received = false;
        foreach (Component c in obj.components.ToList())
            if (Enabled(c))
                received |= Call(c, message, args);
        return received;
    }

    static bool Call(Component c, string message, params object[] args)
    {
        MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m == null)
            return false;
        m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
        return true;
    }

    internal static void Run(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
    }
}
