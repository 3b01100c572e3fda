/*
 * Evaluates a quadratic Bezier curve from start through a control point to end, mapping elapsed
 * seconds over a fixed duration onto the curve.
 */
using UnityEngine;


public class Bezier
{
    private Vector3 m_middle;
    private Vector3 m_start;
    private Vector3 m_end;
    private float m_time;

    public Bezier(Vector3 s, Vector3 e, Vector3 m, float t)
    {
        this.m_start = s;
        this.m_end = e;
        this.m_middle = m;
        this.m_time = t;
    }

    public Vector3 GetPointAt(float sec)
    {
        float t = Mathf.Clamp(sec / m_time, 0f, 1f);
        Vector3 p0p1 = m_start + (m_middle - m_start) * t;
        Vector3 p1p2 = m_middle + (m_end - m_middle) * t;
        // At t=0.5 this yields 0.25·start + 0.5·middle + 0.25·end.
        return (p1p2 - p0p1) * t + p0p1;
    }
}
