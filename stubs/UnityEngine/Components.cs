// Stand-in for the game engine, which does not run here: plain physics, render, sound and animation
// components with only the members the game's scripts call (shared/ENGINE.md). There is no
// renderer: pictures, sounds and animations are remembered, not drawn or played.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;

        public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;
    }

    public abstract class Collider : Behaviour
    {
        public bool isTrigger;

        /// <summary>The world bounding box, if the collider has a shape.</summary>
        internal abstract bool Bounds(out Vector3 min, out Vector3 max);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 corner = transform.TransformPoint(center + size / 2) - c;
            var half = new Vector3(Math.Abs(corner.x), Math.Abs(corner.y), Math.Abs(corner.z));
            min = c - half;
            max = c + half;
            return true;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        internal override bool Bounds(out Vector3 min, out Vector3 max)
        {
            var points = sharedMesh?.vertices.Select(transform.TransformPoint).ToList();
            min = max = Vector3.zero;
            if (points == null || points.Count == 0)
            {
                return false;
            }
            min = new Vector3(points.Min(p => p.x), points.Min(p => p.y), points.Min(p => p.z));
            max = new Vector3(points.Max(p => p.x), points.Max(p => p.y), points.Max(p => p.z));
            return true;
        }
    }

    public class Mesh
    {
        Vector3[] points = new Vector3[0];

        /// <summary>Copied in and out, as in the engine.</summary>
        public Vector3[] vertices
        {
            get => (Vector3[])points.Clone();
            set => points = (Vector3[])value.Clone();
        }

        public void MarkDynamic()
        {
        }

        public void RecalculateNormals()
        {
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        bool own;

        /// <summary>This filter's own copy of the shared mesh, made on first use.</summary>
        public Mesh mesh
        {
            get
            {
                if (!own)
                {
                    sharedMesh = new Mesh { vertices = sharedMesh.vertices };
                    own = true;
                }
                return sharedMesh;
            }
        }
    }

    public class Material
    {
        public Color color;
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material sharedMaterial = new Material();
        bool own;

        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!own)
                {
                    sharedMaterial = new Material { color = sharedMaterial.color };
                    own = true;
                }
                return sharedMaterial;
            }
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor;
    }

    public class Animator : Behaviour
    {
        /// <summary>The last trigger set.</summary>
        public string trigger;

        public void SetTrigger(string name) => trigger = name;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>A plain perspective projection: pixels from the bottom left, z the depth.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector3(Screen.width / 2f + p.x / p.z * f, Screen.height / 2f + p.y / p.z * f, p.z);
        }
    }

    public enum FilterMode
    {
        Point, Bilinear, Trilinear
    }

    public class RenderTexture
    {
        public readonly int width;
        public readonly int height;
        public FilterMode filterMode;

        public RenderTexture(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => new RenderTexture(width, height);

        public static void ReleaseTemporary(RenderTexture temp)
        {
        }
    }

    public static class Graphics
    {
        /// <summary>There is no renderer here: nothing is drawn.</summary>
        public static void Blit(RenderTexture source, RenderTexture dest)
        {
        }
    }

    public class Canvas : Behaviour
    {
        public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
    }

    public class RectTransform : Component
    {
        public Rect rect => new Rect(0, 0, Screen.width, Screen.height);
    }

    public class Sprite : Object
    {
    }
}
