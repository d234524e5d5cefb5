// Stand-in for Unity's components and assets (no Unity, sound device or renderer here): plain
// values, with the physics' state on Rigidbody.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The active object tagged MainCamera that has a Camera.</summary>
        public static Camera main => Array.Find(GameObject.FindGameObjectsWithTag("MainCamera"), o => o.GetComponent<Camera>() != null)?.GetComponent<Camera>();
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;

        public void Play() { }

        /// <summary>No sound device here: says what it was given.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) =>
            Console.WriteLine($"PlayClipAtPoint {clip?.name} at {position} volume {volume}");
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public int sortingOrder;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public float normalizedTime;

        public void ForceStateNormalizedTime(float time) => normalizedTime = time;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool freezeRotation;
        internal float speed;
        internal bool resting;
    }

    public class Collider : Behaviour { }

    public class Collision
    {
        public Collider collider;
    }
}
