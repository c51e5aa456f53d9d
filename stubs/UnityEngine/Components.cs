// Stand-in for the Unity engine, not Unity itself: the components and assets that the game's scripts
// use. Sound is not played; an AudioSource only knows which clip it plays and for how long.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        bool played;
        float playedAt;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;

        // Since Play(): for the clip's length, or on and on when it loops.
        public bool isPlaying => played && clip != null && (loop || Time.time < playedAt + clip.length);

        public void Play()
        {
            played = true;
            playedAt = Time.time;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool enabled { get; set; } = true;
        public Vector2 size { get; set; }
    }

    // Mass 1, no gravity: a force adds to the velocity, which the frame loop moves the transform by.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        public void AddForce(Vector2 force)
        {
            velocity = new Vector2(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);
        }
    }

    public enum TransparencySortMode
    {
        Default,
        Perspective,
        Orthographic
    }

    public class Camera : Behaviour
    {
        public TransparencySortMode transparencySortMode { get; set; }
    }

    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            transform = other.transform;
        }

        public Transform transform { get; }
    }
}
