// Stand-in for the Unity engine (rendering module): Camera. Holds its settings and does the real projection maths
// between world, viewport and screen points against Screen's size (or its target texture); nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    [Flags]
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

    public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }
    public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2, CustomAxis = 3 }
    public enum OpaqueSortMode { Default = 0, FrontToBack = 1, NoDistanceSort = 2 }

    public class Camera : Behaviour
    {
        private float aspect_ = -1f;

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }
        public int targetDisplay { get; set; }
        public bool useOcclusionCulling { get; set; } = true;
        public bool allowHDR { get; set; } = true;
        public bool allowMSAA { get; set; } = true;
        public bool allowDynamicResolution { get; set; }
        public bool forceIntoRenderTexture { get; set; }
        public DepthTextureMode depthTextureMode { get; set; }
        public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
        /// <summary>
        /// Always Forward, whatever renderingPath is set to. In Unity this reports the path the
        /// camera actually renders with, which can be a deferred one.
        /// </summary>
        public RenderingPath actualRenderingPath { get { return RenderingPath.Forward; } }
        public TransparencySortMode transparencySortMode { get; set; }
        public Vector3 transparencySortAxis { get; set; } = Vector3.forward;
        public OpaqueSortMode opaqueSortMode { get; set; }
        public bool layerCullSpherical { get; set; }
        public float[] layerCullDistances { get; set; } = new float[32];
        public bool clearStencilAfterLightingPass { get; set; }
        public bool stereoEnabled { get { return false; } }
        public float stereoSeparation { get; set; } = 0.022f;
        public float stereoConvergence { get; set; } = 10f;
        /// <summary>
        /// Always zero here. Unity reports the camera's world-space speed from its movement.
        /// </summary>
        public Vector3 velocity { get { return Vector3.zero; } }

        // ---- the cameras that exist ----

        public static Camera current { get { return null; } }

        public static Camera main
        {
            get
            {
                Camera best = null;
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera") && (best == null || c.depth < best.depth)) best = c;
                return best;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Camera c in Object.FindObjectsOfType<Camera>()) if (c.isActiveAndEnabled) list.Add(c);
                list.Sort((a, b) => a.depth.CompareTo(b.depth));
                return list.ToArray();
            }
        }

        public static int allCamerasCount { get { return allCameras.Length; } }

        public static int GetAllCameras(Camera[] cameras)
        {
            Camera[] all = allCameras;
            int n = Math.Min(all.Length, cameras.Length);
            Array.Copy(all, cameras, n);
            return n;
        }

        // ---- sizes ----

        public Rect pixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                Rect r = rect;
                float x0 = Mathf.Clamp01(r.xMin), x1 = Mathf.Clamp01(r.xMax), y0 = Mathf.Clamp01(r.yMin), y1 = Mathf.Clamp01(r.yMax);
                return new Rect(x0 * w, y0 * h, (x1 - x0) * w, (y1 - y0) * h);
            }
            set
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
            }
        }

        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }
        /// <summary>
        /// Equal to pixelWidth here. In Unity the scaled sizes take dynamic resolution scaling into
        /// account.
        /// </summary>
        public int scaledPixelWidth { get { return pixelWidth; } }
        public int scaledPixelHeight { get { return pixelHeight; } }

        public float aspect
        {
            get
            {
                if (aspect_ > 0f) return aspect_;
                Rect p = pixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
            set { aspect_ = value; }
        }

        public void ResetAspect() { aspect_ = -1f; }

        // ---- matrices ----

        // Unity's camera space looks down -z (OpenGL convention).
        public Matrix4x4 worldToCameraMatrix
        {
            get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * transform.worldToLocalMatrix; }
        }

        public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }

        private Matrix4x4? projection_;

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (projection_.HasValue) return projection_.Value;
                if (!orthographic) return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
                float h = orthographicSize, w = h * aspect;
                return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
            }
            set { projection_ = value; }
        }

        public Matrix4x4 nonJitteredProjectionMatrix { get { return projectionMatrix; } set { projectionMatrix = value; } }
        public void ResetProjectionMatrix() { projection_ = null; }
        /// <summary>
        /// Empty because worldToCameraMatrix has no setter and always follows the transform. In
        /// Unity this call undoes a matrix that was assigned.
        /// </summary>
        public void ResetWorldToCameraMatrix() { }

        // ---- projections ----

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            // The scale comes straight from fieldOfView or orthographicSize, so a matrix assigned
            // through projectionMatrix has no effect on these conversions. Unity bases them on the
            // camera's projection matrix.
            Vector3 l = transform.InverseTransformPoint(position);
            float x, y;
            if (orthographic)
            {
                x = l.x / (orthographicSize * aspect);
                y = l.y / orthographicSize;
            }
            else
            {
                float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                float z = l.z != 0f ? l.z : 1e-7f;
                x = l.x / (z * t * aspect);
                y = l.y / (z * t);
            }
            return new Vector3((x + 1f) * 0.5f, (y + 1f) * 0.5f, l.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float x = position.x * 2f - 1f, y = position.y * 2f - 1f, z = position.z;
            Vector3 l;
            if (orthographic) l = new Vector3(x * orthographicSize * aspect, y * orthographicSize, z);
            else
            {
                float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                l = new Vector3(x * z * t * aspect, y * z * t, z);
            }
            return transform.TransformPoint(l);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.width != 0f ? (position.x - p.x) / p.width : 0f, p.height != 0f ? (position.y - p.y) / p.height : 0f, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic) return new Ray(origin, transform.forward);
            return new Ray(origin, origin - transform.position);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

        // ---- rendering calls: nothing is drawn ----

        public void Render() { }
        /// <summary>
        /// Draws nothing and ignores the shader. In Unity it renders the camera once with the
        /// replacement shader.
        /// </summary>
        public void RenderWithShader(Shader shader, string replacementTag) { }
        public void SetReplacementShader(Shader shader, string replacementTag) { }
        public void ResetReplacementShader() { }
        /// <summary>
        /// Always false. Unity returns false only when rendering to the cubemap fails or is
        /// unsupported.
        /// </summary>
        public bool RenderToCubemap(Texture2D cubemap) { return false; }

        /// <summary>
        /// Copies only the settings listed below, plus position and rotation. Others, such as
        /// allowHDR, depthTextureMode and targetDisplay, keep this camera's own values, and so does
        /// the layer. Unity copies all camera settings and also the layer.
        /// </summary>
        public void CopyFrom(Camera other)
        {
            fieldOfView = other.fieldOfView; orthographic = other.orthographic; orthographicSize = other.orthographicSize;
            nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane; depth = other.depth;
            cullingMask = other.cullingMask; eventMask = other.eventMask; clearFlags = other.clearFlags;
            backgroundColor = other.backgroundColor; rect = other.rect; targetTexture = other.targetTexture;
            renderingPath = other.renderingPath; aspect_ = other.aspect_; projection_ = other.projection_;
            transform.position = other.transform.position; transform.rotation = other.transform.rotation;
        }
    }
}
