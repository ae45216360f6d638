/*
 * Moves this object around a closed loop of waypoints taken from a parent's children, turning
 * toward each one and moving on to the next once within one unit.
 */
using UnityEngine;

public class CharWaypoint : MonoBehaviour
{
    public float CharSpeed;
    private float CharDistance;
    public Transform CharWaypointsParent;
    public Transform[] CharWaypoints;
    public Transform CharTarget;
    public int CharIndex;


    void Start()
    {
        CharGetWaypoints();
        CharTarget = CharWaypoints[CharIndex];
    }

    void Update()
    {
        CharFollowWaypoints();
    }

    private void CharGetWaypoints()
    {
        int ChildCount = CharWaypointsParent.childCount;
        CharWaypoints = new Transform[ChildCount];
        // The children's order in the hierarchy sets the order of the route.
        for (int i = 0; i < CharWaypoints.Length; i++)
        {
            CharWaypoints[i] = CharWaypointsParent.GetChild(i);
        }
    }

    private void CharFollowWaypoints()
    {
        CharDistance = Vector3.Distance(transform.position, CharWaypoints[CharIndex].position);
        if (CharDistance > 1f)
        {
            Vector3 dir = CharTarget.position - transform.position;
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), 2f * Time.deltaTime);
            // dir is not normalized, so the step scales with distance: 10 units away at a
            // CharSpeed of 0.5, the object moves 5 units per second and slows as it nears the
            // point.
            transform.Translate(dir * CharSpeed * Time.deltaTime, Space.World);
        }
        else
        {
            CharIndex++;
            // After the last waypoint the index wraps to 0, so the route repeats.
            if (CharIndex == CharWaypoints.Length)
            {
                CharIndex = 0;
            }
        }
        CharTarget = CharWaypoints[CharIndex];
    }
}
