/*
 * Models a projectile on a parabola that leaves start and lands on end after m_time. The x and z
 * speeds are constant, and the vertical speed is chosen so gravity G brings y back to end.y
 * exactly at m_time. Positions, finite-difference speed, the apex and the times a given height or
 * depth is crossed all follow from these three speeds.
 */
using UnityEngine;

public class Radar : MathPath {
    public const float GRAVITY = 10f;
    public float m_yspeed;
    public float m_xspeed;
    public float m_zspeed;
    public float G = GRAVITY;
    //弹体飞行路线是抛物线
    public Radar(Vector3 start, Vector3 end, float time, float g = GRAVITY) {
        m_start = start;
        m_end = end;
        m_time = time;
        G = g;
        Vector3 offset = end - start;
        if (m_time != 0) {
            m_xspeed = offset.x / m_time;
            m_zspeed = offset.z / m_time;
            // Solves dy = vy·T − G·T²/2 for vy: with dy 0, T 2 and G 10, vy is 10, so the apex
            // comes at 1 second, 5 units up.
            m_yspeed = offset.y / m_time + G * m_time / 2.0f;
        } else {
            m_xspeed = m_zspeed = m_yspeed = 0;
            Debug.LogError("Time is 0");
        }
    }

    //根据时间计算位置
    public override Vector3 GetPointAt(float sec) {
        Vector3 temp = m_start + new Vector3(m_xspeed * sec,
                                   m_yspeed * sec - G * sec * sec / 2,
                                   m_zspeed * sec);

        // Non-finite results, for example from a zero m_zspeed in GetPointAroundZ, fall back to
        // Vector3.zero.
        if (float.IsNaN(temp.x) || float.IsInfinity(temp.x) || float.IsNaN(temp.y) || float.IsInfinity(temp.y) || float.IsNaN(temp.z) || float.IsInfinity(temp.z)) {
            return Vector3.zero;
        }

        return temp;
    }

    public Vector3 GetSpeedAt(float sec, float cell = 0.05f) {
        var start = sec - cell;
        // Backward difference, switched to a forward difference at sec 0 so it never samples
        // before launch.
        if (sec == 0) {
            var temp = sec;
            sec += cell;
            start = temp;
        }
        return (GetPointAt(sec) - GetPointAt(start)) / cell;
    }


    public override Vector3 GetStartPoint() {
        return m_start;
    }
    public override Vector3 GetEndPoint() {
        return m_end;
    }
    public override float GetFullTime() {
        return m_time;
    }

    public override Vector3 GetPointAroundZ(float z) {
        z -= m_start.z;
        float x = z / m_zspeed;
        return GetPointAt(x);
    }

    public Vector3 GetPointAroundY(float p) {
        p -= m_start.y;
        if ((m_yspeed * m_yspeed - 2 * G * p) > 0) {
            // Larger root of G/2·t² − vy·t + p = 0, which is the descending crossing: vy 10, G 10
            // and p 0 give 2 seconds; heights at or above the apex return Vector3.zero.
            float x = (m_yspeed + Mathf.Sqrt(m_yspeed * m_yspeed - 2 * G * p)) / G;
            return GetPointAt(x);
        } else {
            return Vector3.zero;
        }
    }

    public float GetSecAroundY(float p) {
        p -= m_start.y;
        // Same root as GetPointAroundY; −1 marks a height the arc does not cross on the way down.
        if ((m_yspeed * m_yspeed - 2 * G * p) > 0) {
            float x = (m_yspeed + Mathf.Sqrt(m_yspeed * m_yspeed - 2 * G * p)) / G;
            return x;
        } else {
            return -1f;
        }
    }

    //与天空的契合点
    public Vector3 GetVertex() {
        return GetPointAt(m_yspeed / G);
    }
}
