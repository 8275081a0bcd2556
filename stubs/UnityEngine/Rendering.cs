// Stand-in for Unity's rendering types (engine not available here): textures, materials, meshes, renderers, lights, lines, particles and render settings hold their state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum LightType { Spot, Directional, Point, Area }
    public enum LightShadows { None, Hard, Soft }
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        // Every name is found: the same Shader for the same name.
        public static Shader Find(string name)
        {
            Shader s;
            // Any name yields a shader, made on the first request and reused after that. Unity's
            // Shader.Find returns null for a name it cannot find, so code that falls back when the
            // result is null never takes that path here.
            if (!found.TryGetValue(name, out s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
            floats = new Dictionary<string, float>(source.floats);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { Texture t; textures.TryGetValue(propertyName, out t); return t; }
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) { float f; floats.TryGetValue(propertyName, out f); return f; }
        /// <summary>
        /// This is true only for properties that were set on this material or copied from its
        /// source. Unity instead asks whether the material's shader declares the property, so a
        /// property the shader has but nobody has set reads false here.
        /// </summary>
        public bool HasProperty(string propertyName) { return colors.ContainsKey(propertyName) || textures.ContainsKey(propertyName) || floats.ContainsKey(propertyName); }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }
        public int vertexCount { get { return vertices.Length; } }

        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices) b.Encapsulate(v);
            bounds = b;
        }

        /// <summary>
        /// The body is empty, so normals keep whatever was last assigned. Unity computes them from
        /// the vertices and triangles.
        /// </summary>
        public void RecalculateNormals() { }
        public void Clear() { vertices = normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }

        internal Mesh Copy()
        {
            return new Mesh { name = name + " Instance", vertices = (Vector3[])vertices.Clone(), normals = (Vector3[])normals.Clone(),
                uv = (Vector2[])uv.Clone(), triangles = (int[])triangles.Clone(), bounds = bounds };
        }
    }

    public class MeshFilter : Component
    {
        Mesh shared;
        int ownFor;
        public Mesh sharedMesh { get { return shared; } set { shared = value; ownFor = 0; } }
        // Reading mesh gives this filter its own copy once, as Unity does.
        public Mesh mesh
        {
            get
            {
                if (shared != null && ownFor != GetInstanceID()) { shared = shared.Copy(); ownFor = GetInstanceID(); }
                return shared;
            }
            set { shared = value; ownFor = GetInstanceID(); }
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;

        // Arrays are replaced, never changed in place, so a clone sharing them is safe.
        Material[] mats = new Material[0];
        int ownFor;

        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); ownFor = 0; } }

        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set
            {
                var m = mats.Length > 0 ? (Material[])mats.Clone() : new Material[1];
                m[0] = value;
                mats = m;
                ownFor = 0;
            }
        }

        // Reading material(s) gives this renderer its own "NAME (Instance)" copies once, as Unity does.
        void Own()
        {
            if (ownFor == GetInstanceID()) return;
            mats = System.Array.ConvertAll(mats, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" });
            ownFor = GetInstanceID();
        }

        public Material material { get { Own(); return sharedMaterial; } set { sharedMaterial = value; } }
        public Material[] materials { get { Own(); return sharedMaterials; } set { sharedMaterials = value; } }

        /// <summary>
        /// Only the enabled flag and the object's active state count here. Unity's isVisible is
        /// true only while some camera actually sees the renderer, so an off-screen renderer counts
        /// as visible in this stub.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

        // World box of the MeshFilter's mesh (a point at the position without one).
        public Bounds bounds
        {
            get
            {
                MeshFilter f = GetComponent<MeshFilter>();
                if (f == null || f.sharedMesh == null) return new Bounds(transform.position, Vector3.zero);
                Bounds m = f.sharedMesh.bounds;
                var b = new Bounds(transform.TransformPoint(m.center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(m.center + Vector3.Scale(m.extents, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1))));
                return b;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = { Vector3.zero, Vector3.forward };
        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; private set; } = 1f;
        public float endWidth { get; private set; } = 1f;
        public Color startColor { get; private set; } = Color.white;
        public Color endColor { get; private set; } = Color.white;
        public int positionCount { get { return points.Length; } }

        public void SetVertexCount(int count) { var p = new Vector3[count]; System.Array.Copy(points, p, System.Math.Min(count, points.Length)); points = p; }
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= points.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            var p = (Vector3[])points.Clone();
            p[index] = position;
            points = p;
        }
        public Vector3 GetPosition(int index) { return points[index]; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public bool autodestruct { get; set; }
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public LightShadows shadows { get; set; }
        public float shadowStrength { get; set; } = 1f;
        public int cullingMask { get; set; } = -1;
    }

    public class Projector : Behaviour
    {
        public float nearClipPlane { get; set; } = 0.1f;
        public float farClipPlane { get; set; } = 100f;
        public float fieldOfView { get; set; } = 60f;
        public float aspectRatio { get; set; } = 1f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 10f;
        public int ignoreLayers { get; set; }
        public Material material { get; set; }
    }

    public class LensFlare : Behaviour
    {
        public float brightness { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        public float fadeSpeed { get; set; } = 3f;
    }

    public struct Particle
    {
        public Vector3 position { get; set; }
        public Vector3 velocity { get; set; }
        public float energy { get; set; }
        public float startEnergy { get; set; }
        public float size { get; set; }
        public float rotation { get; set; }
        public float angularVelocity { get; set; }
        public Color color { get; set; }
    }

    // Emit places particles at the emitter; they neither move nor age here.
    public class ParticleEmitter : Component
    {
        Particle[] parts = new Particle[0];
        public bool enabled { get; set; } = true;
        public bool emit { get; set; } = true;
        public float minSize { get; set; } = 0.1f;
        public float maxSize { get; set; } = 0.1f;
        public float minEnergy { get; set; } = 3f;
        public float maxEnergy { get; set; } = 3f;
        public float minEmission { get; set; } = 50f;
        public float maxEmission { get; set; } = 50f;
        public Vector3 worldVelocity { get; set; }
        public Vector3 localVelocity { get; set; }
        public Vector3 rndVelocity { get; set; }
        public bool useWorldSpace { get; set; } = true;
        public Particle[] particles { get { return (Particle[])parts.Clone(); } set { parts = (Particle[])value.Clone(); } }
        public int particleCount { get { return parts.Length; } }

        /// <summary>
        /// This emits the truncated midpoint of minEmission and maxEmission: 50 and 50 give 50, and
        /// 3 and 4 give 3. Unity's legacy Emit() picks a random count between the two.
        /// </summary>
        public void Emit() { Emit((int)((minEmission + maxEmission) * 0.5f)); }
        public void Emit(int count)
        {
            var list = new List<Particle>(parts);
            // Every particle takes maxEnergy, maxSize and worldVelocity alone. Unity's legacy
            // emitter picks size and energy between the min and max values and also adds
            // localVelocity and a random share of rndVelocity.
            for (int i = 0; i < count; i++)
                list.Add(new Particle { position = transform.position, velocity = worldVelocity, energy = maxEnergy, startEnergy = maxEnergy, size = maxSize, color = Color.white });
            parts = list.ToArray();
        }
        public void ClearParticles() { parts = new Particle[0]; }
    }

    public sealed class RenderSettings
    {
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; }
        public static Color fogColor { get; set; }
        public static float fogDensity { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
        public static Color ambientLight { get; set; }
        public static Material skybox { get; set; }

        static RenderSettings() { Clear(); }

        // Each scene has its own settings: back to Unity's defaults when a scene is cleared.
        internal static void Clear()
        {
            fog = false;
            fogMode = FogMode.ExponentialSquared;
            fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            fogDensity = 0.01f;
            fogStartDistance = 0f;
            fogEndDistance = 300f;
            ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
            skybox = null;
        }
    }

    public sealed class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
