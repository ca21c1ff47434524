// Stand-in for the Unity engine (rendering module): Renderer and its kinds (mesh, skinned mesh, sprite, line,
// trail), MeshFilter and SkinQuality. They hold the materials and settings that scripts set; bounds come from the
// mesh or sprite in world space, and isVisible asks the cameras. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    /// <summary>
    /// Subclasses hand the base class a local box through LocalBox and the space it sits in through
    /// LocalSpace, and bounds and isVisible are worked out from those on each read. TrailRenderer
    /// overrides neither, so its bounds are always a zero-size box at the object's position.
    /// </summary>
    public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }
    public enum LineAlignment { View = 0, TransformZ = 1, Local = 1 }
    public enum LineTextureMode { Stretch = 0, Tile = 1, DistributePerSegment = 2, RepeatPerSegment = 3 }
    public enum MotionVectorGenerationMode { Camera = 0, Object = 1, ForceNoMotion = 2 }

    public class Renderer : Component
    {
        private Material[] shared_ = new Material[0];
        private MaterialPropertyBlock block_;

        public bool enabled { get; set; } = true;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public int lightmapIndex { get; set; } = -1;
        public int realtimeLightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
        public Transform probeAnchor { get; set; }
        public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;
        public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;
        public MotionVectorGenerationMode motionVectorGenerationMode { get; set; }
        public bool allowOcclusionWhenDynamic { get; set; } = true;
        public bool forceRenderingOff { get; set; }
        public int rendererPriority { get; set; }
        public uint renderingLayerMask { get; set; } = 1;
        /// <summary>
        /// Always false here. Unity reports true for renderers it has combined into a static batch.
        /// </summary>
        public bool isPartOfStaticBatch { get { return false; } }
        public Matrix4x4 localToWorldMatrix { get { return transform.localToWorldMatrix; } }
        public Matrix4x4 worldToLocalMatrix { get { return transform.worldToLocalMatrix; } }

        // ---- materials: reading material(s) gives this renderer its own copies, as in Unity ----

        public Material sharedMaterial
        {
            get { return shared_.Length > 0 ? shared_[0] : null; }
            set
            {
                if (shared_.Length == 0) shared_ = new Material[1];
                shared_[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])shared_.Clone(); }
            set { shared_ = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public Material material
        {
            get { return shared_.Length > 0 ? Instance(0) : null; }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                Material[] m = new Material[shared_.Length];
                for (int i = 0; i < m.Length; i++) m[i] = Instance(i);
                return m;
            }
            set { sharedMaterials = value; }
        }

        private Material Instance(int i)
        {
            Material m = shared_[i];
            if (m != null && !ReferenceEquals(m.owner, this))
            {
                Material copy = new Material(m);
                copy.name = m.name + " (Instance)";
                copy.owner = this;
                shared_[i] = copy;
            }
            return shared_[i];
        }

        public void GetMaterials(List<Material> m) { m.Clear(); m.AddRange(materials); }
        public void GetSharedMaterials(List<Material> m) { m.Clear(); m.AddRange(shared_); }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null) { block_ = null; return; }
            block_ = new MaterialPropertyBlock();
            block_.CopyFrom(properties);
        }

        /// <summary>
        /// The material index is ignored, so every material shares one block. Unity keeps a
        /// separate block for each material index.
        /// </summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties, int materialIndex) { SetPropertyBlock(properties); }

        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            if (block_ != null) dest.CopyFrom(block_); else dest.Clear();
        }

        /// <summary>
        /// Gives the one shared block whatever the index, where Unity returns the block set for
        /// that material.
        /// </summary>
        public void GetPropertyBlock(MaterialPropertyBlock dest, int materialIndex) { GetPropertyBlock(dest); }
        public bool HasPropertyBlock() { return block_ != null && !block_.isEmpty; }

        // ---- bounds and visibility ----

        // The renderer's own box in the space of LocalSpace(); false when it has nothing to show.
        internal virtual bool LocalBox(out Bounds box) { box = new Bounds(); return false; }
        internal virtual Transform LocalSpace() { return transform; }

        public Bounds bounds
        {
            get
            {
                Bounds local;
                Transform space = LocalSpace();
                if (!LocalBox(out local)) return new Bounds(transform.position, Vector3.zero);
                if (space == null) return local;
                Vector3 min = local.min, max = local.max;
                Bounds world = new Bounds(space.TransformPoint(local.center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z);
                    world.Encapsulate(space.TransformPoint(corner));
                }
                return world;
            }
        }

        public Bounds localBounds
        {
            get { Bounds b; return LocalBox(out b) ? b : new Bounds(); }
            set { localBoundsOverride_ = value; }
        }

        internal Bounds? localBoundsOverride_;

        // Seen when an enabled camera on an active object has part of the bounds in its view.
        public bool isVisible
        {
            // Unity takes this from culling during rendering, which also counts scene-view cameras
            // and shadow casting. Here it is tested on each read against the eight corners and
            // centre of bounds in each camera's viewport, so a box that spans a view with no
            // sample point inside reads as not visible.
            get
            {
                if (!enabled || !gameObject.activeInHierarchy) return false;
                Bounds b = bounds;
                foreach (Camera cam in Camera.allCameras)
                {
                    if ((cam.cullingMask & (1 << gameObject.layer)) == 0) continue;
                    for (int i = 0; i < 9; i++)
                    {
                        Vector3 p = i == 8 ? b.center : new Vector3((i & 1) != 0 ? b.max.x : b.min.x, (i & 2) != 0 ? b.max.y : b.min.y, (i & 4) != 0 ? b.max.z : b.min.z);
                        Vector3 v = cam.WorldToViewportPoint(p);
                        if (v.z >= cam.nearClipPlane && v.z <= cam.farClipPlane && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f) return true;
                    }
                }
                return false;
            }
        }
    }

    public class MeshFilter : Component
    {
        private Mesh shared_;

        public Mesh sharedMesh { get { return shared_; } set { shared_ = value; } }

        // Reading mesh gives this filter its own copy of the shared mesh, as in Unity.
        public Mesh mesh
        {
            get
            {
                if (shared_ == null) shared_ = new Mesh { owner = this };
                else if (!ReferenceEquals(shared_.owner, this))
                {
                    Mesh copy = shared_.Copy();
                    copy.name = shared_.name + " Instance";
                    copy.owner = this;
                    shared_ = copy;
                }
                return shared_;
            }
            set { shared_ = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
        public Mesh additionalVertexStreams { get; set; }
        public int subMeshStartIndex { get { return 0; } }

        internal override bool LocalBox(out Bounds box)
        {
            MeshFilter f = GetComponent<MeshFilter>();
            if (localBoundsOverride_.HasValue) { box = localBoundsOverride_.Value; return true; }
            if (f == null || f.sharedMesh == null) { box = new Bounds(); return false; }
            box = f.sharedMesh.bounds;
            return true;
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        private readonly Dictionary<int, float> blendWeights_ = new Dictionary<int, float>();

        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
        public SkinQuality quality { get; set; }
        public bool updateWhenOffscreen { get; set; }
        public bool skinnedMotionVectors { get; set; } = true;
        public bool forceMatrixRecalculationPerRender { get; set; }

        public float GetBlendShapeWeight(int index) { float w; return blendWeights_.TryGetValue(index, out w) ? w : 0f; }
        public void SetBlendShapeWeight(int index, float value) { blendWeights_[index] = value; }

        // The mesh in its bind pose: nothing is skinned here.
        public void BakeMesh(Mesh mesh) { BakeMesh(mesh, false); }

        /// <summary>
        /// useScale is ignored and blend-shape weights are not applied, while Unity bakes its
        /// current skinned pose with blend shapes.
        /// </summary>
        public void BakeMesh(Mesh mesh, bool useScale)
        {
            if (mesh == null) return;
            if (sharedMesh == null) { mesh.Clear(); return; }
            mesh.CombineMeshes(new[] { new CombineInstance { mesh = sharedMesh, transform = Matrix4x4.identity } }, true, false);
        }

        internal override Transform LocalSpace() { return rootBone != null ? rootBone : transform; }

        internal override bool LocalBox(out Bounds box)
        {
            if (localBoundsOverride_.HasValue) { box = localBoundsOverride_.Value; return true; }
            if (sharedMesh == null) { box = new Bounds(); return false; }
            box = sharedMesh.bounds;
            return true;
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public SpriteDrawMode drawMode { get; set; }
        public Vector2 size { get; set; }
        public float adaptiveModeThreshold { get; set; } = 0.5f;
        public SpriteTileMode tileMode { get; set; }
        public SpriteMaskInteraction maskInteraction { get; set; }
        public SpriteSortPoint spriteSortPoint { get; set; }

        internal override bool LocalBox(out Bounds box)
        {
            if (sprite == null) { box = new Bounds(); return false; }
            box = sprite.bounds;
            return true;
        }
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] positions_ = new Vector3[0];

        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public int numCornerVertices { get; set; }
        public int numCapVertices { get; set; }
        public LineAlignment alignment { get; set; }
        public LineTextureMode textureMode { get; set; }
        public bool generateLightingData { get; set; }
        public float shadowBias { get; set; }

        public int positionCount
        {
            get { return positions_.Length; }
            set { Array.Resize(ref positions_, Math.Max(0, value)); }
        }

        public int numPositions { get { return positionCount; } set { positionCount = value; } }

        public void SetVertexCount(int count) { positionCount = count; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetPosition(int index, Vector3 position) { positions_[index] = position; }
        public Vector3 GetPosition(int index) { return positions_[index]; }

        public void SetPositions(Vector3[] positions)
        {
            int n = Math.Min(positions.Length, positions_.Length);
            Array.Copy(positions, positions_, n);
        }

        public int GetPositions(Vector3[] positions)
        {
            int n = Math.Min(positions.Length, positions_.Length);
            Array.Copy(positions_, positions, n);
            return n;
        }

        /// <summary>
        /// Empty here, where Unity removes positions that lie within tolerance of the simplified
        /// line.
        /// </summary>
        public void Simplify(float tolerance) { }

        internal override Transform LocalSpace() { return useWorldSpace ? null : transform; }

        internal override bool LocalBox(out Bounds box)
        {
            box = new Bounds();
            if (positions_.Length == 0) return false;
            box = new Bounds(positions_[0], Vector3.zero);
            foreach (Vector3 p in positions_) box.Encapsulate(p);
            return true;
        }
    }

    /// <summary>
    /// No positions are recorded as the object moves, and time, minVertexDistance, emitting and
    /// autodestruct have no effect. Only AddPosition and Clear change the points.
    /// </summary>
    public sealed class TrailRenderer : Renderer
    {
        private readonly List<Vector3> points_ = new List<Vector3>();

        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public float minVertexDistance { get; set; } = 0.1f;
        public bool autodestruct { get; set; }
        public bool emitting { get; set; } = true;
        public int numCornerVertices { get; set; }
        public int numCapVertices { get; set; }
        public LineAlignment alignment { get; set; }
        public LineTextureMode textureMode { get; set; }

        public int positionCount { get { return points_.Count; } }
        public Vector3 GetPosition(int index) { return points_[index]; }

        public int GetPositions(Vector3[] positions)
        {
            int n = Math.Min(positions.Length, points_.Count);
            points_.CopyTo(0, positions, 0, n);
            return n;
        }

        public void AddPosition(Vector3 position) { points_.Add(position); }
        public void Clear() { points_.Clear(); }
    }
}
