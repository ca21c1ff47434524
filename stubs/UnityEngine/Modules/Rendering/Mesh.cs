// Stand-in for the Unity engine (rendering module): Mesh, CombineInstance, BoneWeight. A mesh holds its vertex and
// index data; bounds, normals and combining are computed for real. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

    public struct BoneWeight
    {
        public float weight0 { get; set; }
        public float weight1 { get; set; }
        public float weight2 { get; set; }
        public float weight3 { get; set; }
        public int boneIndex0 { get; set; }
        public int boneIndex1 { get; set; }
        public int boneIndex2 { get; set; }
        public int boneIndex3 { get; set; }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
        public Vector4 lightmapScaleOffset { get; set; }
        public Vector4 realtimeLightmapScaleOffset { get; set; }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] vertices_ = new Vector3[0];
        private Vector3[] normals_ = new Vector3[0];
        private Vector4[] tangents_ = new Vector4[0];
        private Vector2[] uv_ = new Vector2[0];
        private Vector2[] uv2_ = new Vector2[0];
        private Vector2[] uv3_ = new Vector2[0];
        private Vector2[] uv4_ = new Vector2[0];
        private Color[] colors_ = new Color[0];
        private BoneWeight[] boneWeights_ = new BoneWeight[0];
        private Matrix4x4[] bindposes_ = new Matrix4x4[0];
        private List<int[]> subMeshes_ = new List<int[]> { new int[0] };
        private List<MeshTopology> topologies_ = new List<MeshTopology> { MeshTopology.Triangles };

        public Mesh() { }

        // The mesh filter that made this copy for itself by reading its mesh.
        internal MeshFilter owner;

        internal override Object CloneAsset() { return Copy(); }

        // A mesh with the same data (the arrays are replaced, never changed in place, so they can be shared).
        internal Mesh Copy()
        {
            Mesh m = new Mesh();
            m.name = name;
            m.vertices_ = vertices_; m.normals_ = normals_; m.tangents_ = tangents_;
            m.uv_ = uv_; m.uv2_ = uv2_; m.uv3_ = uv3_; m.uv4_ = uv4_; m.colors_ = colors_;
            m.boneWeights_ = boneWeights_; m.bindposes_ = bindposes_;
            m.subMeshes_ = new List<int[]>(subMeshes_);
            m.topologies_ = new List<MeshTopology>(topologies_);
            m.bounds = bounds;
            return m;
        }

        /// <summary>
        /// Always true, even after UploadMeshData(true), which Unity uses to make a mesh unreadable
        /// but which does nothing here.
        /// </summary>
        public bool isReadable { get { return true; } }
        public int vertexCount { get { return vertices_.Length; } }
        public Bounds bounds { get; set; }
        public int blendShapeCount { get { return 0; } }

        public Vector3[] vertices { get { return (Vector3[])vertices_.Clone(); } set { vertices_ = Copy(value); RecalculateBounds(); } }
        public Vector3[] normals { get { return (Vector3[])normals_.Clone(); } set { normals_ = Copy(value); } }
        public Vector4[] tangents { get { return (Vector4[])tangents_.Clone(); } set { tangents_ = Copy(value); } }
        public Vector2[] uv { get { return (Vector2[])uv_.Clone(); } set { uv_ = Copy(value); } }
        public Vector2[] uv2 { get { return (Vector2[])uv2_.Clone(); } set { uv2_ = Copy(value); } }
        public Vector2[] uv3 { get { return (Vector2[])uv3_.Clone(); } set { uv3_ = Copy(value); } }
        public Vector2[] uv4 { get { return (Vector2[])uv4_.Clone(); } set { uv4_ = Copy(value); } }
        public Color[] colors { get { return (Color[])colors_.Clone(); } set { colors_ = Copy(value); } }
        public BoneWeight[] boneWeights { get { return (BoneWeight[])boneWeights_.Clone(); } set { boneWeights_ = Copy(value); } }
        public Matrix4x4[] bindposes { get { return (Matrix4x4[])bindposes_.Clone(); } set { bindposes_ = Copy(value); } }

        public Color32[] colors32
        {
            get { Color32[] c = new Color32[colors_.Length]; for (int i = 0; i < c.Length; i++) c[i] = colors_[i]; return c; }
            set { Color[] c = new Color[value == null ? 0 : value.Length]; for (int i = 0; i < c.Length; i++) c[i] = value[i]; colors_ = c; }
        }

        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                for (int i = 0; i < subMeshes_.Count; i++) if (topologies_[i] == MeshTopology.Triangles) all.AddRange(subMeshes_[i]);
                return all.ToArray();
            }
            set
            {
                // Unity checks the indices against the vertex count and recalculates the bounds on
                // this assignment; here there is no check and bounds stay as they were.
                subMeshes_ = new List<int[]> { Copy(value) };
                topologies_ = new List<MeshTopology> { MeshTopology.Triangles };
            }
        }

        public int subMeshCount
        {
            get { return subMeshes_.Count; }
            set
            {
                while (subMeshes_.Count < value) { subMeshes_.Add(new int[0]); topologies_.Add(MeshTopology.Triangles); }
                if (value >= 0 && subMeshes_.Count > value)
                {
                    subMeshes_.RemoveRange(value, subMeshes_.Count - value);
                    topologies_.RemoveRange(value, topologies_.Count - value);
                }
            }
        }

        private static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

        public void SetVertices(List<Vector3> inVertices) { vertices = inVertices.ToArray(); }
        public void GetVertices(List<Vector3> list) { list.Clear(); list.AddRange(vertices_); }
        public void SetNormals(List<Vector3> inNormals) { normals = inNormals.ToArray(); }
        public void GetNormals(List<Vector3> list) { list.Clear(); list.AddRange(normals_); }
        public void SetTangents(List<Vector4> inTangents) { tangents = inTangents.ToArray(); }
        public void SetColors(List<Color> inColors) { colors = inColors.ToArray(); }
        public void SetColors(List<Color32> inColors) { colors32 = inColors.ToArray(); }
        public void GetColors(List<Color> list) { list.Clear(); list.AddRange(colors_); }

        public void SetUVs(int channel, List<Vector2> uvs)
        {
            Vector2[] a = uvs.ToArray();
            switch (channel) { case 0: uv_ = a; break; case 1: uv2_ = a; break; case 2: uv3_ = a; break; case 3: uv4_ = a; break; }
        }

        public void GetUVs(int channel, List<Vector2> uvs)
        {
            uvs.Clear();
            switch (channel) { case 0: uvs.AddRange(uv_); break; case 1: uvs.AddRange(uv2_); break; case 2: uvs.AddRange(uv3_); break; case 3: uvs.AddRange(uv4_); break; }
        }

        public int[] GetTriangles(int submesh) { return (int[])subMeshes_[submesh].Clone(); }
        public int[] GetIndices(int submesh) { return (int[])subMeshes_[submesh].Clone(); }
        public MeshTopology GetTopology(int submesh) { return topologies_[submesh]; }
        public uint GetIndexCount(int submesh) { return (uint)subMeshes_[submesh].Length; }

        public void SetTriangles(int[] triangles, int submesh) { SetIndices(triangles, MeshTopology.Triangles, submesh); }
        /// <summary>
        /// calculateBounds is ignored, and these overloads never recalculate bounds as Unity does
        /// when it is true.
        /// </summary>
        public void SetTriangles(int[] triangles, int submesh, bool calculateBounds) { SetTriangles(triangles, submesh); }
        public void SetTriangles(List<int> triangles, int submesh) { SetTriangles(triangles.ToArray(), submesh); }
        public void SetTriangles(List<int> triangles, int submesh, bool calculateBounds) { SetTriangles(triangles.ToArray(), submesh); }
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) { SetIndices(indices, topology, submesh, true); }

        public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds)
        {
            // Unity reports an error for a submesh index at or past subMeshCount; here the submesh
            // count is grown to fit it.
            if (submesh >= subMeshCount) subMeshCount = submesh + 1;
            subMeshes_[submesh] = Copy(indices);
            topologies_[submesh] = topology;
        }

        public void Clear() { Clear(true); }

        public void Clear(bool keepVertexLayout)
        {
            vertices_ = new Vector3[0]; normals_ = new Vector3[0]; tangents_ = new Vector4[0];
            uv_ = new Vector2[0]; uv2_ = new Vector2[0]; uv3_ = new Vector2[0]; uv4_ = new Vector2[0];
            colors_ = new Color[0]; boneWeights_ = new BoneWeight[0];
            subMeshes_ = new List<int[]> { new int[0] };
            topologies_ = new List<MeshTopology> { MeshTopology.Triangles };
            bounds = new Bounds();
        }

        public void RecalculateBounds()
        {
            if (vertices_.Length == 0) { bounds = new Bounds(); return; }
            Vector3 min = vertices_[0], max = vertices_[0];
            foreach (Vector3 v in vertices_) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        // Area-weighted face normals summed at each vertex.
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[vertices_.Length];
            int[] tris = triangles;
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                int a = tris[i], b = tris[i + 1], c = tris[i + 2];
                if (a >= n.Length || b >= n.Length || c >= n.Length) continue;
                Vector3 f = Vector3.Cross(vertices_[b] - vertices_[a], vertices_[c] - vertices_[a]);
                n[a] += f; n[b] += f; n[c] += f;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            normals_ = n;
        }

        public void RecalculateTangents()
        {
            Vector4[] t = new Vector4[vertices_.Length];
            for (int i = 0; i < t.Length; i++)
            {
                Vector3 nrm = i < normals_.Length ? normals_[i] : Vector3.up;
                // Unity derives tangents from the UVs; here each tangent is only some unit vector
                // perpendicular to the normal, and the UVs are not read.
                Vector3 tan = Vector3.Cross(nrm, Mathf.Abs(nrm.y) < 0.99f ? Vector3.up : Vector3.right).normalized;
                t[i] = new Vector4(tan.x, tan.y, tan.z, 1f);
            }
            tangents_ = t;
        }

        public void MarkDynamic() { }
        public void UploadMeshData(bool markNoLongerReadable) { }
        public void Optimize() { }

        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true, false); }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { CombineMeshes(combine, mergeSubMeshes, true, false); }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices) { CombineMeshes(combine, mergeSubMeshes, useMatrices, false); }

        /// <summary>
        /// hasLightmapData and the lightmap scale-offsets are ignored, unlike in Unity, and uv3 and
        /// uv4 are always emptied by the combine.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices, bool hasLightmapData)
        {
            List<Vector3> v = new List<Vector3>(), n = new List<Vector3>();
            List<Vector4> t = new List<Vector4>();
            List<Vector2> u = new List<Vector2>(), u2 = new List<Vector2>();
            List<Color> c = new List<Color>();
            List<BoneWeight> bw = new List<BoneWeight>();
            List<Matrix4x4> bp = new List<Matrix4x4>();
            List<int[]> subs = new List<int[]>();
            List<int> merged = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                Mesh m = ci.mesh;
                if (m == null) continue;
                int baseIndex = v.Count;
                Matrix4x4 mat = ci.transform;
                foreach (Vector3 p in m.vertices_) v.Add(useMatrices ? mat.MultiplyPoint3x4(p) : p);
                foreach (Vector3 q in m.normals_) n.Add(useMatrices ? mat.MultiplyVector(q).normalized : q);
                t.AddRange(m.tangents_);
                u.AddRange(m.uv_);
                u2.AddRange(m.uv2_);
                c.AddRange(m.colors_);
                bw.AddRange(m.boneWeights_);
                bp.AddRange(m.bindposes_);
                int sub = Mathf.Clamp(ci.subMeshIndex, 0, m.subMeshes_.Count - 1);
                int[] src = m.subMeshes_[sub];
                int[] dst = new int[src.Length];
                for (int i = 0; i < src.Length; i++) dst[i] = src[i] + baseIndex;
                if (mergeSubMeshes) merged.AddRange(dst); else subs.Add(dst);
            }
            Clear();
            vertices_ = v.ToArray(); normals_ = n.ToArray(); tangents_ = t.ToArray(); uv_ = u.ToArray(); uv2_ = u2.ToArray();
            colors_ = c.ToArray(); boneWeights_ = bw.ToArray(); bindposes_ = bp.ToArray();
            if (mergeSubMeshes) subs.Add(merged.ToArray());
            if (subs.Count == 0) subs.Add(new int[0]);
            subMeshes_ = subs;
            topologies_ = new List<MeshTopology>();
            foreach (int[] s in subs) topologies_.Add(MeshTopology.Triangles);
            RecalculateBounds();
        }

        public int GetBlendShapeIndex(string blendShapeName) { return -1; }
        public string GetBlendShapeName(int shapeIndex) { throw new ArgumentException("Index out of bounds."); }
        public void ClearBlendShapes() { }
    }
}
