// Stand-in for the Unity engine (UI): Graphic and MaskableGraphic, the base of every drawn uGUI element, and
// the mesh side (VertexHelper, BaseMeshEffect, Shadow, Outline). Nothing is drawn: a graphic holds its colour,
// material and raycast settings, tells its dirty callbacks, fades its CanvasRenderer's colour over time with
// CrossFadeColor/CrossFadeAlpha (a coroutine, as Unity's tween), and hit-tests itself for the raycaster.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(CanvasRenderer))]
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private static Material s_DefaultUI;
        private static Texture2D s_WhiteTexture;

        [SerializeField] protected Material m_Material;
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        private RectTransform m_RectTransform;
        private CanvasRenderer m_CanvasRenderer;

        protected UnityAction m_OnDirtyLayoutCallback;
        protected UnityAction m_OnDirtyVertsCallback;
        protected UnityAction m_OnDirtyMaterialCallback;

        private Coroutine m_Tween;

        public static Material defaultGraphicMaterial
        {
            get
            {
                if (s_DefaultUI == null) s_DefaultUI = new Material(Shader.Find("UI/Default"));
                return s_DefaultUI;
            }
        }

        protected static Texture2D s_WhiteTexture2D
        {
            get
            {
                if (s_WhiteTexture == null) s_WhiteTexture = Texture2D.whiteTexture;
                return s_WhiteTexture;
            }
        }

        public virtual Color color
        {
            get { return m_Color; }
            set
            {
                if (m_Color.Equals(value)) return;
                m_Color = value;
                SetVerticesDirty();
            }
        }

        /// <summary>
        /// In this stub the setter only stores the flag. Unity's setter also updates the graphic's
        /// registration for raycasting, so a changed flag takes effect in the raycaster.
        /// </summary>
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }

        public RectTransform rectTransform
        {
            get
            {
                if (ReferenceEquals(m_RectTransform, null) || m_RectTransform == null) m_RectTransform = GetComponent<RectTransform>();
                return m_RectTransform;
            }
        }

        // The nearest enabled canvas at or above this element.
        public Canvas canvas
        {
            get
            {
                foreach (Canvas c in GetComponentsInParent<Canvas>(false))
                {
                    if (c.isActiveAndEnabled) return c;
                }
                return null;
            }
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (ReferenceEquals(m_CanvasRenderer, null) || m_CanvasRenderer == null)
                {
                    m_CanvasRenderer = GetComponent<CanvasRenderer>();
                    if (m_CanvasRenderer == null) m_CanvasRenderer = gameObject.AddComponent<CanvasRenderer>();
                }
                return m_CanvasRenderer;
            }
        }

        public virtual Material defaultMaterial { get { return defaultGraphicMaterial; } }

        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set
            {
                if (m_Material == value) return;
                m_Material = value;
                SetMaterialDirty();
            }
        }

        /// <summary>
        /// This stub returns material unchanged. In Unity, each IMaterialModifier on the object
        /// (such as Mask) can replace the material first.
        /// </summary>
        public virtual Material materialForRendering { get { return material; } }

        public virtual Texture mainTexture { get { return s_WhiteTexture2D; } }

        public virtual void SetAllDirty()
        {
            SetLayoutDirty();
            SetVerticesDirty();
            SetMaterialDirty();
        }

        public virtual void SetLayoutDirty()
        {
            if (!IsActive()) return;
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            m_OnDirtyLayoutCallback?.Invoke();
        }

        /// <summary>
        /// This stub rebuilds the mesh at once through UpdateGeometry, so every property change
        /// reruns OnPopulateMesh and every mesh modifier. Unity only queues the graphic for the
        /// canvas rebuild before rendering.
        /// </summary>
        public virtual void SetVerticesDirty()
        {
            if (!IsActive()) return;
            m_OnDirtyVertsCallback?.Invoke();
            UpdateGeometry();
        }

        // Builds the element's mesh as Unity's canvas rebuild does: OnPopulateMesh, then each mesh modifier.
        protected virtual void UpdateGeometry()
        {
            // In this stub the finished VertexHelper is cleared by Dispose and its mesh goes
            // nowhere. Unity's rebuild hands the mesh to the CanvasRenderer.
            using (var vh = new VertexHelper())
            {
                OnPopulateMesh(vh);
                foreach (IMeshModifier modifier in GetComponents<IMeshModifier>()) modifier.ModifyMesh(vh);
            }
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = rectTransform.rect;
            Color32 c = color;
            vh.Clear();
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector4(0, 0));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector4(0, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector4(1, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector4(1, 0));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        /// <summary>
        /// In this stub this only invokes the callback. Unity also queues the graphic so the
        /// CanvasRenderer gets the new material at the next canvas rebuild.
        /// </summary>
        public virtual void SetMaterialDirty()
        {
            if (!IsActive()) return;
            m_OnDirtyMaterialCallback?.Invoke();
        }

        public void RegisterDirtyLayoutCallback(UnityAction action) { m_OnDirtyLayoutCallback += action; }

        public void UnregisterDirtyLayoutCallback(UnityAction action) { m_OnDirtyLayoutCallback -= action; }

        public void RegisterDirtyVerticesCallback(UnityAction action) { m_OnDirtyVertsCallback += action; }

        public void UnregisterDirtyVerticesCallback(UnityAction action) { m_OnDirtyVertsCallback -= action; }

        public void RegisterDirtyMaterialCallback(UnityAction action) { m_OnDirtyMaterialCallback += action; }

        public void UnregisterDirtyMaterialCallback(UnityAction action) { m_OnDirtyMaterialCallback -= action; }

        protected override void OnEnable()
        {
            base.OnEnable();
            canvasRenderer.cull = false;
            SetAllDirty();
        }

        protected override void OnDisable()
        {
            if (m_Tween != null)
            {
                StopCoroutine(m_Tween);
                m_Tween = null;
            }
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            base.OnDisable();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            if (gameObject.activeInHierarchy)
            {
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public virtual void SetNativeSize() { }

        // Whether a raycast at sp hits this graphic: every ICanvasRaycastFilter above it (CanvasGroups, masks,
        // images) must accept the point, up to a canvas that overrides sorting.
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled) return false;
            Transform t = transform;
            bool ignoreParentGroups = false;
            bool continueTraversal = true;
            while (t != null)
            {
                foreach (Component component in t.GetComponents<Component>())
                {
                    var c = component as Canvas;
                    if (c != null && c.overrideSorting) continueTraversal = false;

                    var filter = component as ICanvasRaycastFilter;
                    if (filter == null) continue;

                    bool shouldTest = true;
                    var group = component as CanvasGroup;
                    if (group != null)
                    {
                        if (!group.enabled) continue;
                        if (!ignoreParentGroups && group.ignoreParentGroups)
                        {
                            ignoreParentGroups = true;
                            shouldTest = true;
                        }
                        else if (!ignoreParentGroups) shouldTest = true;
                        else shouldTest = false;
                    }
                    else
                    {
                        var behaviour = component as Behaviour;
                        if (behaviour != null && !behaviour.isActiveAndEnabled) continue;
                    }

                    if (shouldTest && !filter.IsRaycastLocationValid(sp, eventCamera)) return false;
                }
                t = continueTraversal ? t.parent : null;
            }
            return true;
        }

        /// <summary>
        /// This method and GetPixelAdjustedRect below return their input unchanged in this stub.
        /// Unity snaps the point or rect to screen pixels when the canvas is pixel perfect.
        /// </summary>
        public Vector2 PixelAdjustPoint(Vector2 point) { return point; }

        public Rect GetPixelAdjustedRect() { return rectTransform.rect; }

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);
        }

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            if (canvasRenderer == null || (!useRGB && !useAlpha)) return;
            Color currentColor = canvasRenderer.GetColor();
            if (m_Tween != null)
            {
                StopCoroutine(m_Tween);
                m_Tween = null;
            }
            if (currentColor.Equals(targetColor)) return;
            if (duration <= 0 || !gameObject.activeInHierarchy)
            {
                canvasRenderer.SetColor(Blend(currentColor, targetColor, 1f, useRGB, useAlpha));
                return;
            }
            m_Tween = StartCoroutine(ColorTween(currentColor, targetColor, duration, ignoreTimeScale, useRGB, useAlpha));
        }

        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            CrossFadeColor(CreateColorFromAlpha(alpha), duration, ignoreTimeScale, true, false);
        }

        private static Color CreateColorFromAlpha(float alpha)
        {
            var alphaColor = Color.black;
            alphaColor.a = alpha;
            return alphaColor;
        }

        private static Color Blend(Color from, Color to, float p, bool useRGB, bool useAlpha)
        {
            Color c = Color.Lerp(from, to, p);
            if (!useAlpha) c.a = from.a;
            if (!useRGB) { c.r = from.r; c.g = from.g; c.b = from.b; }
            return c;
        }

        private IEnumerator ColorTween(Color from, Color to, float duration, bool ignoreTimeScale, bool useRGB, bool useAlpha)
        {
            float elapsed = 0f;
            while (elapsed < duration)
            {
                elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                canvasRenderer.SetColor(Blend(from, to, Mathf.Clamp01(elapsed / duration), useRGB, useAlpha));
                yield return null;
            }
            canvasRenderer.SetColor(Blend(from, to, 1f, useRGB, useAlpha));
            m_Tween = null;
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        [SerializeField] private bool m_Maskable = true;

        /// <summary>
        /// In this stub the setter only stores the flag. Unity's setter also marks the stencil for
        /// recalculation and the material dirty.
        /// </summary>
        public bool maskable { get { return m_Maskable; } set { m_Maskable = value; } }

        public bool isMaskingGraphic { get; set; }

        /// <summary>
        /// Both recalculation methods are empty in this stub, so no clipping or stencil state is
        /// ever worked out. In Unity they refresh the graphic's clipping parent and its stencil
        /// material.
        /// </summary>
        public virtual void RecalculateClipping() { }

        public virtual void RecalculateMasking() { }
    }

    // A growable mesh: vertices with their attributes and a triangle index list.
    public class VertexHelper : System.IDisposable
    {
        private readonly List<UIVertex> m_Verts = new List<UIVertex>();
        private readonly List<int> m_Indices = new List<int>();

        public VertexHelper() { }

        public void Clear()
        {
            m_Verts.Clear();
            m_Indices.Clear();
        }

        public int currentVertCount { get { return m_Verts.Count; } }

        public int currentIndexCount { get { return m_Indices.Count; } }

        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_Verts[i]; }

        public void SetUIVertex(UIVertex vertex, int i) { m_Verts[i] = vertex; }

        public void Dispose() { Clear(); }

        public void AddVert(Vector3 position, Color32 color, Vector4 uv0)
        {
            var v = UIVertex.simpleVert;
            v.position = position;
            v.color = color;
            v.uv0 = uv0;
            m_Verts.Add(v);
        }

        public void AddVert(UIVertex v) { m_Verts.Add(v); }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            m_Indices.Add(idx0);
            m_Indices.Add(idx1);
            m_Indices.Add(idx2);
        }

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int startIndex = currentVertCount;
            for (int i = 0; i < 4; i++) AddVert(verts[i]);
            AddTriangle(startIndex, startIndex + 1, startIndex + 2);
            AddTriangle(startIndex + 2, startIndex + 3, startIndex);
        }

        public void AddUIVertexStream(List<UIVertex> verts, List<int> indices)
        {
            if (verts != null) m_Verts.AddRange(verts);
            if (indices != null) m_Indices.AddRange(indices);
        }

        // A triangle list: every three vertices are one triangle.
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            if (verts == null) return;
            int start = m_Verts.Count;
            m_Verts.AddRange(verts);
            for (int i = 0; i < verts.Count; i++) m_Indices.Add(start + i);
        }

        // The mesh as a triangle list: one vertex per index.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            if (stream == null) return;
            stream.Clear();
            foreach (int index in m_Indices) stream.Add(m_Verts[index]);
        }
    }

    public interface IMeshModifier
    {
        void ModifyMesh(VertexHelper verts);
    }

    [ExecuteAlways]
    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        private Graphic m_Graphic;

        protected Graphic graphic
        {
            get
            {
                if (m_Graphic == null) m_Graphic = GetComponent<Graphic>();
                return m_Graphic;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (graphic != null) graphic.SetVerticesDirty();
        }

        protected override void OnDisable()
        {
            if (graphic != null) graphic.SetVerticesDirty();
            base.OnDisable();
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect
    {
        private const float kMaxEffectDistance = 600f;

        [SerializeField] private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField] private Vector2 m_EffectDistance = new Vector2(1f, -1f);
        [SerializeField] private bool m_UseGraphicAlpha = true;

        public Color effectColor
        {
            get { return m_EffectColor; }
            set
            {
                m_EffectColor = value;
                if (graphic != null) graphic.SetVerticesDirty();
            }
        }

        public Vector2 effectDistance
        {
            get { return m_EffectDistance; }
            set
            {
                if (value.x > kMaxEffectDistance) value.x = kMaxEffectDistance;
                if (value.x < -kMaxEffectDistance) value.x = -kMaxEffectDistance;
                if (value.y > kMaxEffectDistance) value.y = kMaxEffectDistance;
                if (value.y < -kMaxEffectDistance) value.y = -kMaxEffectDistance;
                if (m_EffectDistance == value) return;
                m_EffectDistance = value;
                if (graphic != null) graphic.SetVerticesDirty();
            }
        }

        public bool useGraphicAlpha
        {
            get { return m_UseGraphicAlpha; }
            set
            {
                m_UseGraphicAlpha = value;
                if (graphic != null) graphic.SetVerticesDirty();
            }
        }

        // Puts a copy of verts[start..end) shifted by (x, y) in the effect colour before the originals, so it
        // draws behind them.
        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            int neededCapacity = verts.Count + end - start;
            if (verts.Capacity < neededCapacity) verts.Capacity = neededCapacity;
            for (int i = start; i < end; ++i)
            {
                UIVertex vt = verts[i];
                verts.Add(vt);
                Vector3 v = vt.position;
                v.x += x;
                v.y += y;
                vt.position = v;
                var newColor = color;
                if (m_UseGraphicAlpha) newColor.a = (byte)((newColor.a * verts[i].color.a) / 255);
                vt.color = newColor;
                verts[i] = vt;
            }
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            var output = new List<UIVertex>();
            vh.GetUIVertexStream(output);
            ApplyShadow(output, effectColor, 0, output.Count, effectDistance.x, effectDistance.y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(output);
        }
    }

    public class Outline : Shadow
    {
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            int neededCapacity = verts.Count * 5;
            if (verts.Capacity < neededCapacity) verts.Capacity = neededCapacity;

            int start = 0;
            int end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, effectDistance.x, effectDistance.y);
            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, effectDistance.x, -effectDistance.y);
            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, -effectDistance.x, effectDistance.y);
            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, -effectDistance.x, -effectDistance.y);

            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }
}
