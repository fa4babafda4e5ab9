using UnityEngine;

/// <summary>
/// The trigger of a trap: a bee entering it while the bees move and the trap is activated takes
/// the damage.
/// </summary>
public class TrapColliderScript : MonoBehaviour
{
    public float damage;
    public TrapScript linkedTrap;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<BeeScript>() && GameControl.Instance.IsMoving() && linkedTrap.bIsActivated)
        {
            GameControl.Instance.TakeDamage(damage);
        }
    }
}
