// Stand-in for the game engine's built-in components and assets (UnityEngine): camera, rigid body,
// collider, renderer, audio and the texture and sprite assets. No physics, rendering or sound.
namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse
    }

    public class Camera : Component
    {
        // The screen has a fixed size; the view looks straight down at world x and z.
        private const float width = 800f, height = 480f, pixelsPerUnit = 20f;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ViewportToScreenPoint(Vector3 position) => new Vector3(position.x * width, position.y * height, position.z);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var eye = transform.position;
            return new Vector3(width / 2f + (position.x - eye.x) * pixelsPerUnit, height / 2f + (position.z - eye.z) * pixelsPerUnit, eye.y - position.y);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;
    }

    public class Rigidbody2D : Component { }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject { get; }

        public Collision(GameObject other) => gameObject = other;
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class AudioSource : Component
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}
