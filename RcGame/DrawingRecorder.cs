/*
 * Requires a bee on the same object, and exposes a serialized first waypoint plus a static save
 * file name.
 */
using UnityEngine;

[RequireComponent(typeof (BeeScript))]

public class DrawingRecorder : MonoBehaviour
{
    public static string _saveFile = "drawing_save.txt";

    [SerializeField]
    WaypointNode _firstWaypoint;
    public WaypointNode FirstWaypoint => _firstWaypoint;
}
