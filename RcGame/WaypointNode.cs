using UnityEngine;

public class WaypointNode : MonoBehaviour
{
}
