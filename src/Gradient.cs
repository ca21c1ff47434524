/*
 * Tints a UI graphic's vertices with a vertical gradient, from bottomColor at the lowest vertex to
 * topColor at the highest. ModifyMesh reads the vertices out as a triangle stream, and
 * ApplyGradient recolours them in place. The mesh is then cleared and rebuilt from the edited
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]

public class Gradient : BaseMeshEffect
{
    [SerializeField]
    private Color32 topColor = Color.white;
    [SerializeField]
    private Color32 bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!this.IsActive())
            return;

        List<UIVertex> vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);
        int count = vertexList.Count;

        ApplyGradient(vertexList, 0, count);

        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);
    }

    private void ApplyGradient(List<UIVertex> vertexList, int start, int end)
    {
        if (end <= start)
            return;

        // The first pass finds the lowest and highest y in the range, seeded from the first
        // vertex.
        float bottomY = vertexList[0].position.y;
        float topY = vertexList[0].position.y;
        for (int i = start; i < end; i++)
        {
            float y = vertexList[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }
        float uiElementHeight = topY - bottomY;

        for (int i = start; i < end; i++)
        {

            UIVertex v = vertexList[i];
            // Colour follows relative height, e.g. bottomY 0, topY 20 and y 5 give 5 / 20 = 0.25,
            // a quarter of the way to topColor.
            v.color = Color32.Lerp(bottomColor, topColor, (v.position.y - bottomY) / uiElementHeight);
            vertexList[i] = v;
        }

    }


}
