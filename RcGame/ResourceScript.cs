using UnityEngine;

public class ResourceScript : MonoBehaviour
{
}
