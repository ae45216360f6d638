/*
 * Drives a vehicle around a loop of waypoints taken from the children of a parent transform,
 * turning toward and moving to each one in turn. Each frame a forward raycast first sets the
 * speed, stopping the vehicle when something is closer than 3 units, and the waypoint follower
 * then moves at that speed. The wheels spin only while the speed is the cruising value.
 */
using UnityEngine;

public class VehicleWaypoint : MonoBehaviour {
    public GameObject raycastObject;
    RaycastHit hit;
    float theDistance;

    public GameObject wheelFl;
    public GameObject wheelFr;
    public GameObject wheelRl;
    public GameObject wheelRr;

    float VehicleSpeed;
    float VehicleRotate;

    public Transform VehicleWaypointsParent;
    Transform[] VehicleWaypoints;

    /// <summary>
    /// Used both by the loading loop and as the current waypoint index; after Start it equals the
    /// child count, so the first Update wraps it to 0.
    /// </summary>
    int i;


	void Start () {
        VehicleSpeed = 1.5f;
        VehicleRotate = 1.5f;
        VehicleGetWaypoints();

    }
	
	void Update () {
        RaycastControl();
        VehicleFollowWaypoints();

        // A stop set by RaycastControl makes the speed 0, which freezes the wheels.
        if(VehicleSpeed == 1.5f) {
            wheelFl.transform.Rotate(4, 0, 0);
            wheelFr.transform.Rotate(4, 0, 0);
            wheelRl.transform.Rotate(4, 0, 0);
            wheelRr.transform.Rotate(4, 0, 0);
        }

    }

    void VehicleGetWaypoints() {
        int childCount = VehicleWaypointsParent.childCount;
        VehicleWaypoints = new Transform[childCount];

        for (i = 0; i < VehicleWaypoints.Length; i++) {
            VehicleWaypoints[i] = VehicleWaypointsParent.GetChild(i);
        }
    }

    void VehicleFollowWaypoints() {
        // Wraps the index so the route returns to the first waypoint after the last.
        if (i == VehicleWaypoints.Length) {
            i = 0;
        }

        // MoveTowards lands exactly on the target once it is within one step, so this exact
        // comparison does become false and the index then advances.
        if (transform.position != VehicleWaypoints[i].transform.position) {
            Vector3 difference = VehicleWaypoints[i].transform.position - transform.position;
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(difference), VehicleRotate * Time.deltaTime);

            // Only the front wheels turn toward the target, like steering.
            wheelFl.transform.rotation = Quaternion.Slerp(wheelFl.transform.rotation, Quaternion.LookRotation(difference), VehicleRotate * Time.deltaTime);
            wheelFr.transform.rotation = Quaternion.Slerp(wheelFr.transform.rotation, Quaternion.LookRotation(difference), VehicleRotate * Time.deltaTime);

            transform.position = Vector3.MoveTowards(transform.position, VehicleWaypoints[i].transform.position, VehicleSpeed * Time.deltaTime);
        }
        else {
            i++;
        }
    }

    void RaycastControl() {
        // The factor 3 only scales the direction; the raycast has no maximum distance, so the
        // 3-unit limit comes from the distance check below.
        Vector3 raycast = raycastObject.transform.TransformDirection(Vector3.forward) * 3;
        if(Physics.Raycast(raycastObject.transform.position, raycast, out hit)) {
            theDistance = hit.distance;

            if (hit.collider.gameObject.tag != null) {
                if (theDistance < 3.0f) {
                    VehicleSpeed = 0;
                } else {
                    VehicleSpeed = 1.5f;

                }
            }
        } else {
            // Nothing is hit ahead, so cruising speed resumes.
            VehicleSpeed = 1.5f;
        }
    }
}
