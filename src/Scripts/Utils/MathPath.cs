/*
 * Base path between a start and end point over a flight time: GetPointAt just returns the end, and
 * the z lookups treat the path as a straight line.
 */
using UnityEngine;
using UnityEngine.Events;

public class MathPath {
    //抛物线起终点，飞行时间
    protected Vector3 m_start;
    protected Vector3 m_end;
    protected float m_time;
    //由时间计算下一个位置
    public virtual Vector3 GetPointAt(float sec) {
        return m_end;
    }

    public virtual Vector3 GetStartPoint()
    {
        return m_start;
    }
    public virtual Vector3 GetEndPoint()
    {
        return m_end;
    }
    public virtual float GetFullTime() {
        return m_time;
    }

    public virtual float GetCurrentPathLastSec(float z) {
        // Remaining seconds at constant z speed: start z 0, end z 10 and time 2 give speed 5, so
        // z=4 leaves 1.2 seconds.
        float speedZ = Mathf.Abs((m_end - m_start).z) / m_time;
        return Mathf.Abs(z - m_end.z) / speedZ;
    }

    public virtual Vector3 GetPointAroundZ(float z) {
        float perc = (z - m_start.z) / (m_end - m_start).z;
        return m_start + (m_end - m_start) * perc;
    }

}
