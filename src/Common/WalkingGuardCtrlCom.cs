/*
 * Walks a guard around a loop of waypoints. Start sends it to the waypoint at currentIndex. Update
 * checks about once a second whether the guard is within 0.6 units horizontally; if so it moves to
 * the next index, wrapping to 0, and sends the guard on.
 */
using System.Collections.Generic;
using UnityEngine;

public class WalkingGuardCtrlCom : MonoBehaviour
{
    public BasePeopleCom guard;
    public List<Transform> waypoints = new List<Transform>();
    public int currentIndex = 0;
    public float lastCheckTime = 0;

    public void Start()
    {
        MoveToCurrent();
    }

    public void Update()
    {
        if (Time.time - lastCheckTime > 1f)
        {
            lastCheckTime = Time.time;
            // Needs at least one waypoint and an assigned guard.
            if (UnityExtension.DistanceXZ(guard.transform.position, waypoints[currentIndex].position) < 0.6f)
            {
                currentIndex++;
                if(currentIndex >= waypoints.Count)
                {
                    currentIndex = 0;
                }
                // Only the next arrival check is delayed; the guard starts walking at once.
                // Example: at time 10 with a roll of 2, lastCheckTime becomes 12, so the next
                // check comes after 13.
                lastCheckTime += Random.Range(1.5f, 3f);
                MoveToCurrent();
            }
        }
    }

    private void MoveToCurrent()
    {
        guard.MoveTo(waypoints[currentIndex].position);
    }
}
