// Stand-in for the Unity engine (UI): Canvas, CanvasGroup, CanvasRenderer and ICanvasRaycastFilter. Nothing is
// drawn: a canvas holds its settings (a nested canvas reports its root canvas's render mode, camera and scale),
// a canvas renderer holds the colour and alpha it would draw with, and Canvas.ForceUpdateCanvases runs the
// pending layout rebuilds, as Unity does before it renders.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public delegate void WillRenderCanvases();

        public static event WillRenderCanvases willRenderCanvases;

        private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        private Camera m_WorldCamera;
        private float m_ScaleFactor = 1f;

        public RenderMode renderMode
        {
            get { return isRootCanvas ? m_RenderMode : rootCanvas.renderMode; }
            set { m_RenderMode = value; }
        }

        public Camera worldCamera
        {
            get { return isRootCanvas ? m_WorldCamera : rootCanvas.worldCamera; }
            set { m_WorldCamera = value; }
        }

        public float scaleFactor
        {
            get { return isRootCanvas ? m_ScaleFactor : rootCanvas.scaleFactor; }
            set { if (value > 0) m_ScaleFactor = value; }
        }

        public float referencePixelsPerUnit { get; set; } = 100f;

        public bool pixelPerfect { get; set; }

        public bool overridePixelPerfect { get; set; }

        public float planeDistance { get; set; } = 100f;

        public bool overrideSorting { get; set; }

        public int sortingOrder { get; set; }

        /// <summary>
        /// sortingLayerID and sortingLayerName are stored apart here, so setting one leaves the
        /// other as it was; in Unity they name the same layer and each follows the other.
        /// </summary>
        public int sortingLayerID { get; set; }

        public string sortingLayerName { get; set; } = "Default";

        public int targetDisplay { get; set; }

        public float normalizedSortingGridSize { get; set; } = 0.1f;

        /// <summary>
        /// Always 0 here, as nothing is rendered; Unity reports the order in which the canvas is
        /// drawn.
        /// </summary>
        public int renderOrder { get { return 0; } }

        public bool isRootCanvas { get { return rootCanvas == this; } }

        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    Canvas c = t.GetComponent<Canvas>();
                    if (c != null) root = c;
                }
                return root;
            }
        }

        public Rect pixelRect
        {
            get
            {
                Camera cam = worldCamera;
                if (renderMode != RenderMode.ScreenSpaceOverlay && cam != null) return cam.pixelRect;
                return new Rect(0, 0, Screen.width, Screen.height);
            }
        }

        public static void ForceUpdateCanvases()
        {
            willRenderCanvases?.Invoke();
        }
    }

    public sealed class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        public float alpha { get; set; } = 1f;

        public bool interactable { get; set; } = true;

        public bool blocksRaycasts { get; set; } = true;

        public bool ignoreParentGroups { get; set; }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) { return blocksRaycasts; }
    }

    public sealed class CanvasRenderer : Component
    {
        private Color m_Color = Color.white;

        /// <summary>
        /// Stored only here: a culled renderer is still reported with the same colour and alpha,
        /// while Unity skips drawing it.
        /// </summary>
        public bool cull { get; set; }

        public bool cullTransparentMesh { get; set; }

        public void SetColor(Color color) { m_Color = color; }

        public Color GetColor() { return m_Color; }

        public void SetAlpha(float alpha) { m_Color.a = alpha; }

        public float GetAlpha() { return m_Color.a; }

        // The alpha the element is drawn with: its own times that of every enclosing CanvasGroup, up to one that
        // ignores its parents.
        public float GetInheritedAlpha()
        {
            float a = m_Color.a;
            for (Transform t = transform; t != null; t = t.parent)
            {
                var groups = t.GetComponents<CanvasGroup>();
                bool stop = false;
                foreach (CanvasGroup g in groups)
                {
                    if (!g.enabled) continue;
                    a *= g.alpha;
                    if (g.ignoreParentGroups) stop = true;
                }
                if (stop) break;
            }
            return a;
        }

        public void Clear() { }
    }
}
