// Stand-in for the Unity engine: textures, sprites, renderers, colliders, audio, animation and video, as plain state
// (nothing is drawn or heard).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public class Texture2D : Object
    {
        private readonly Color[] _pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        public int width { get; }
        public int height { get; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

        public void SetPixel(int x, int y, Color color) => _pixels[y * width + x] = color;

        public Color GetPixel(int x, int y) => _pixels[y * width + x];

        /// <summary>The block's pixels row by row, from its bottom row up.</summary>
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
            {
                Array.Copy(_pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
            }
            return block;
        }

        /// <summary>
        /// Does nothing here; Unity uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Bounds bounds { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot is ignored and 100 pixels per unit is fixed, so bounds always centre on
            // zero; Unity centres them by the pivot.
            return new Sprite { texture = texture, rect = rect, name = texture.name, bounds = new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0.2f)) };
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public class LineRenderer : Behaviour
    {
        private Vector3[] _positions = new Vector3[2];

        public int positionCount
        {
            get => _positions.Length;
            set => Array.Resize(ref _positions, value);
        }

        public float startWidth { get; set; } = 1;
        public float endWidth { get; set; } = 1;
        public Gradient colorGradient { get; set; } = new Gradient();

        public void SetPosition(int index, Vector3 position) => _positions[index] = position;
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size { get; set; } = Vector2.one;

        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));

        /// <summary>
        /// Only activeInHierarchy is checked, not enabled; in Unity a disabled collider overlaps
        /// nothing.
        /// </summary>
        public bool OverlapPoint(Vector2 point)
        {
            Bounds box = bounds;
            return gameObject.activeInHierarchy && point.x >= box.min.x && point.x <= box.max.x && point.y >= box.min.y && point.y <= box.max.y;
        }
    }

    /// <summary>A looping clip plays until stopped; another until its length has passed.</summary>
    public class AudioSource : Behaviour
    {
        private bool _playing;
        private float _startTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;

        /// <summary>
        /// Pitch does not change how long a clip plays here, unlike Unity.
        /// </summary>
        public bool isPlaying => _playing && clip != null && (loop || Time.time - _startTime < clip.length);

        public void Play()
        {
            _playing = true;
            _startTime = Time.time;
        }

        public void Stop() => _playing = false;
    }

    public struct AnimatorStateInfo
    {
        internal string Name;

        public float normalizedTime { get; internal set; }

        public bool IsName(string name) => Name == name;
    }

    /// <summary>Records the state played and its normalized time; no clip runs.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, AnimatorStateInfo> _layers = new Dictionary<int, AnimatorStateInfo>();

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            _layers[Math.Max(layer, 0)] = new AnimatorStateInfo { Name = stateName, normalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => _layers.TryGetValue(layerIndex, out AnimatorStateInfo info) ? info : default;
    }
}

namespace UnityEngine.Video
{
    /// <summary>No clip is ever given: the player is prepared and does not play.</summary>
    public class VideoPlayer : Behaviour
    {
        public bool isPrepared => true;

        public bool isPlaying => false;
    }
}
