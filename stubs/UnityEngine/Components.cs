// Stand-in for the Unity engine (UnityEngine): 2D colliders and physics queries, sound, sprites.
// Not Unity itself: a plain replacement with only the members that the game's scripts and the host use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A box of the given size, centred on its object and scaled by its world scale.
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        Vector3 Half
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Vector3(Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2, 0);
            }
        }

        public bool OverlapPoint(Vector2 point)
        {
            Vector3 centre = transform.position, half = Half;
            return Math.Abs(point.x - centre.x) <= half.x && Math.Abs(point.y - centre.y) <= half.y;
        }

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position, ha = Half, hb = other.Half;
            return Math.Abs(a.x - b.x) < ha.x + hb.x && Math.Abs(a.y - b.y) < ha.y + hb.y;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        // The active collider that holds the point (the last made, where several do), or null.
        public static Collider2D OverlapPoint(Vector2 point) => Scene.loaded.Active<Collider2D>().LastOrDefault(c => c.OverlapPoint(point));
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    // Plays nothing aloud: it keeps whether it plays, and logs each Play for the host.
    public class AudioSource : Component
    {
        public static readonly List<AudioSource> played = new List<AudioSource>();
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            played.Add(this);
        }

        public void Stop() => isPlaying = false;

        public void Pause() => isPlaying = false;
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }
}
