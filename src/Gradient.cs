/*
 * A UI mesh effect that recolours a Graphic's vertices with a two-colour gradient along the
 * vertical or horizontal axis. ModifyMesh first reads a copy of the vertex stream to find the
 * smallest and largest coordinate on the chosen axis. It then rewrites each vertex colour from
 * that vertex's position, normalised to the 0–1 range of that extent and shifted by Offset.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    [SerializeField]
    public Type GradientType = Type.Vertical;

    [SerializeField]
    private Color32 StartColor = Color.white;

    [SerializeField]
    private Color32 EndColor = Color.black;

    [SerializeField, Range(-1.5f, +1.5f)]
    public float Offset = 0f;

    public enum Type
    {
        Vertical,
        Horizontal
    }

    public override void ModifyMesh(VertexHelper helper)
    {
        // Inactive effects and meshes with no vertices return at once, so vertices[0] below is
        // always present.
        if (!IsActive() || helper.currentVertCount == 0)
            return;
        var vertices = new List<UIVertex>();
        helper.GetUIVertexStream(vertices);

        var nCount = vertices.Count;
        switch (GradientType)
        {
            case Type.Vertical:
                {
                    var bottomY = vertices[0].position.y;
                    var topY = vertices[0].position.y;
                    var y = 0f;
                    // Vertex 0 seeds both bounds, so this scan covers the remaining vertices from
                    // the end. One value cannot be both a new maximum and a new minimum, which is
                    // why else-if is enough.
                    for (int i = nCount - 1; i >= 1; --i)
                    {
                        y = vertices[i].position.y;
                        if (y > topY)
                        {
                            topY = y;
                        }
                        else if (y < bottomY)
                        {
                            bottomY = y;
                        }

                    }

                    // The reciprocal of the height turns each vertex's offset from the bottom into
                    // a 0–1 fraction with one multiply.
                    var uiElementHeight = 1 / (topY - bottomY);

                    var vertex = new UIVertex();
                    for (int i = 0; i < helper.currentVertCount; ++i)
                    {
                        helper.PopulateUIVertex(ref vertex, i);
                        // Example: with bounds -50 to 50, a vertex at y 0 gives (0 + 50) × 0.01 =
                        // 0.5; an Offset of 0.2 makes it 0.3, i.e. 30% of the way from EndColor to
                        // StartColor. Color32.Lerp clamps the fraction, so a larger Offset widens
                        // the band that stays solid EndColor.
                        vertex.color = Color32.Lerp(EndColor, StartColor, (vertex.position.y - bottomY) * uiElementHeight - Offset);
                        helper.SetUIVertex(vertex, i);
                    }
                    break;
                }
            case Type.Horizontal:
                {
                    var bottomX = vertices[0].position.x;
                    var topX = vertices[0].position.x;
                    var x = 0f;
                    for (int i = nCount - 1; i >= 1; --i)
                    {
                        x = vertices[i].position.x;
                        if (x > topX)
                        {
                            topX = x;
                        }
                        else if (x < bottomX)
                        {
                            bottomX = x;
                        }

                    }

                    var uiElementWidth = 1 / (topX - bottomX);

                    var vertex = new UIVertex();
                    for (int i = 0; i < helper.currentVertCount; ++i)
                    {
                        helper.PopulateUIVertex(ref vertex, i);
                        // The same mapping runs along x. With Offset 0 the left edge gets EndColor
                        // and the right edge gets StartColor.
                        vertex.color = Color32.Lerp(EndColor, StartColor, (vertex.position.x - bottomX) * uiElementWidth - Offset);
                        helper.SetUIVertex(vertex, i);
                    }
                    break;
                }
        }
    }
}
