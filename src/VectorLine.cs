using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A line through its points, drawn each frame by a LineRenderer on a child of its own, since the
/// main camera carries two of them.
/// </summary>
public class VectorLine : MonoBehaviour
{
    public List<Vector3> points = new List<Vector3>();
    public float lineWidth = 1;
    public Color lineColor = Color.white;

    private LineRenderer _lineRenderer;

    void Awake()
    {
        GameObject line = new GameObject("VectorLine");
        line.transform.SetParent(transform, false);
        _lineRenderer = line.AddComponent<LineRenderer>();
    }

    public void AddPoint(Vector3 point)
    {
        points.Add(point);
    }

    public void Clear()
    {
        points.Clear();
    }

    void LateUpdate()
    {
        _lineRenderer.positionCount = points.Count;
        _lineRenderer.SetPositions(points.ToArray());
        _lineRenderer.startWidth = _lineRenderer.endWidth = lineWidth;
        _lineRenderer.startColor = _lineRenderer.endColor = lineColor;
    }
}
