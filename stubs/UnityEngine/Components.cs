// Stand-in for the Unity engine, written from the project's callers (not Unity's code): audio, camera, colliders, physics.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Plays no sound; isPlaying stays true until Stop, whereas Unity clears it when a clip
        /// that does not loop ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera of an active object tagged "MainCamera", else the first enabled one.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject g in Host.AllObjects(false))
                    foreach (Camera c in g.GetComponents<Camera>())
                    {
                        if (!c.enabled) continue;
                        if (g.tag == "MainCamera") return c;
                        if (first == null) first = c;
                    }
                // Unity gives null when no enabled camera is tagged MainCamera.
                return first;
            }
        }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    /// <summary>There is no physics: a ray hits nothing.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
    }
}
