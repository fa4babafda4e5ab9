/*
 * An empty MonoBehaviour with no state and no callbacks, so it does nothing at runtime.
 */
using UnityEngine;

public class FeedbackScript : MonoBehaviour
{
}
