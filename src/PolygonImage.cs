using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A radar chart: a filled polygon with one corner per value, each corner as far from the centre as
/// its weight (0 to 1) times the half size of the rect; the first corner points up.
/// </summary>
public class PolygonImage : Image
{
    /// <summary>
    /// The corner weights; setting them redraws the polygon.
    /// </summary>
    public class EdgeWeights
    {
        private readonly PolygonImage owner_;
        public List<float> weights = new List<float>();

        public EdgeWeights(PolygonImage owner)
        {
            owner_ = owner;
        }

        public void setWeightsData(List<float> values)
        {
            weights = new List<float>(values);
            owner_.SetVerticesDirty();
        }
    }

    private EdgeWeights edgeWeights_;
    public EdgeWeights edgeWeights
    {
        get
        {
            if (edgeWeights_ == null)
            {
                edgeWeights_ = new EdgeWeights(this);
            }
            return edgeWeights_;
        }
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        List<float> weights = edgeWeights.weights;
        int count = weights.Count;
        if (count < 3)
        {
            return;
        }
        Rect rect = rectTransform.rect;
        Vector2 center = rect.center;
        float radius = Mathf.Min(rect.width, rect.height) * 0.5f;
        vh.AddVert(center, color, Vector2.zero);
        for (int i = 0; i < count; i++)
        {
            float angle = Mathf.PI * 0.5f - 2f * Mathf.PI * i / count;
            Vector2 corner = center + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * radius * Mathf.Clamp01(weights[i]);
            vh.AddVert(corner, color, Vector2.zero);
        }
        for (int i = 0; i < count; i++)
        {
            vh.AddTriangle(0, i + 1, (i + 1) % count + 1);
        }
    }
}
