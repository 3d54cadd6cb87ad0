/*
 * Maintains a waypoint graph in which each waypoint lists the waypoints it leads to.
 * addNewWaypoint fills the first empty slot or grows the array. deleteWaypoint unlinks this
 * waypoint from every waypoint under the same parent that pointed to it, and hands those waypoints
 * its own successors so paths still continue.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaypointScript : MonoBehaviour {
    public GameObject[] nextWaypoints;

    public void addNewWaypoint(GameObject waypoint) {
        bool add = false;
        // Null slots are reused before the array grows, so gaps left by deletions get filled.
        for (int i = 0; i < nextWaypoints.Length; i++) {
            if (nextWaypoints[i] == null) {
                nextWaypoints[i] = waypoint;
                add = true;
                break;
            }
        }

        if (!add) {
            Utils.AddArrayElement(ref nextWaypoints, waypoint);
        }
    }

    public void deleteWaypoint() {
        // Includes every WaypointScript under the same parent, this one among them.
        WaypointScript[] wsArray = transform.parent.GetComponentsInChildren<WaypointScript>();
        for (int i = 0; i < wsArray.Length; i++) {
            int delIndex = System.Array.IndexOf(wsArray[i].nextWaypoints, this.gameObject);
            if (delIndex != -1) {
                // The slot is nulled before the successors are added, so the first one can reuse
                // it.
                wsArray[i].nextWaypoints[delIndex] = null;
                foreach (GameObject nextWaypoint in nextWaypoints) {
                    wsArray[i].GetComponent<WaypointScript>().addNewWaypoint(nextWaypoint); 
                }
            }
        }
    }
}
