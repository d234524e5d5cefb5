// Stand-in for the Unity player loop (no Unity here): the loaded scene, the frame in Unity's
// order, the plain falling-block physics and level loading. host/ drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static bool loading;
        private static Action buildScene;
        private static GameObject pressed;
        private const float Gravity = 9.81f;

        /// <summary>Set by Application.Quit; the host ends then.</summary>
        public static bool quit { get; internal set; }

        /// <summary>Registers the scene builder as the level that LoadLevel reloads, and loads it.</summary>
        public static void Load(Action build)
        {
            buildScene = build;
            LoadLevel();
        }

        /// <summary>One frame: Start, mouse events, Update, physics, then deferred destroys and a
        /// pending level load. key is down in this frame; click gets OnMouseDown now and OnMouseUp in
        /// the next frame.</summary>
        public static void Frame(KeyCode key = KeyCode.None, GameObject click = null)
        {
            Time.deltaTime = Time.timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            Time.timeSinceLevelLoad += Time.deltaTime;
            Input.key = key;
            StartScripts();
            if (pressed)
                Send(pressed, "OnMouseUp");
            pressed = null;
            if (click && click.activeInHierarchy && click.GetComponent<Collider>() is Collider c && c.enabled)
            {
                Send(click, "OnMouseDown");
                pressed = click;
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.started && Runs(s)))
                Call(script, "Update");
            Physics(Time.deltaTime);
            EndOfFrame();
            Input.key = KeyCode.None;
        }

        private static MonoBehaviour[] Scripts() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        /// <summary>An enabled script on a live, active object.</summary>
        private static bool Runs(MonoBehaviour script) => script && script.gameObject.activeInHierarchy && script.enabled;

        private static void StartScripts()
        {
            foreach (MonoBehaviour script in Scripts())
                if (!script.started && Runs(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
        }

        private static void Send(GameObject target, string message, object argument = null)
        {
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToArray())
                Call(script, message, argument);
        }

        /// <summary>Calls a script's method by name, private ones too, as Unity does; an exception is
        /// logged and the frame goes on.</summary>
        private static void Call(MonoBehaviour script, string message, object argument = null)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        /// <summary>A free body falls until its box reaches the top of an enabled collider below it
        /// that overlaps it in x and z; there it rests for good, and both get OnCollisionEnter.</summary>
        private static void Physics(float dt)
        {
            foreach (GameObject body in objects.ToArray())
            {
                Rigidbody rigidbody = body.GetComponent<Rigidbody>();
                Collider collider = body.GetComponent<Collider>();
                Transform t = body.transform;
                if (!body || !body.activeInHierarchy || rigidbody == null || rigidbody.isKinematic || rigidbody.resting
                    || collider == null || !collider.enabled || t.parent != null)
                    continue;
                rigidbody.speed += Gravity * dt;
                Vector3 p = t.position;
                float half = t.localScale.y / 2, bottom = p.y - half, next = bottom - rigidbody.speed * dt;
                Collider hit = null;
                float top = float.MinValue;
                foreach (GameObject other in objects)
                {
                    Collider c = other.GetComponent<Collider>();
                    if (other == body || !other || !other.activeInHierarchy || c == null || !c.enabled)
                        continue;
                    Vector3 o = other.transform.position, s = other.transform.localScale;
                    float otherTop = o.y + s.y / 2;
                    if (otherTop <= bottom + 1e-4f && otherTop >= next && otherTop > top
                        && Math.Abs(o.x - p.x) < (s.x + t.localScale.x) / 2 && Math.Abs(o.z - p.z) < (s.z + t.localScale.z) / 2)
                    {
                        hit = c;
                        top = otherTop;
                    }
                }
                if (hit == null)
                {
                    t.position = new Vector3(p.x, p.y - rigidbody.speed * dt, p.z);
                    continue;
                }
                t.position = new Vector3(p.x, top + half, p.z);
                rigidbody.resting = true;
                Send(body, "OnCollisionEnter", new Collision { collider = hit });
                Send(hit.gameObject, "OnCollisionEnter", new Collision { collider = collider });
            }
        }

        private static void EndOfFrame()
        {
            while (destroying.Count > 0)
            {
                GameObject o = destroying[0];
                destroying.RemoveAt(0);
                if (o.destroyed)
                    continue;
                o.destroyed = true;
                objects.Remove(o);
                destroying.AddRange(o.transform.children.Select(c => c.gameObject));
                o.transform.parent?.children.Remove(o.transform);
            }
            if (loading)
                LoadLevel();
        }

        /// <summary>Destroys every scene object and builds the level again; its scripts start at
        /// once, before the next frame's Update.</summary>
        private static void LoadLevel()
        {
            loading = false;
            foreach (GameObject o in objects)
                o.destroyed = true;
            objects.Clear();
            destroying.Clear();
            pressed = null;
            Time.timeSinceLevelLoad = 0;
            buildScene();
            StartScripts();
            EndOfFrame();
        }
    }
}
