using UnityEngine;

/// <summary>
/// An enemy: hands itself to the EnemyMoveShadow on its object, which shows where it starts while
/// a path is drawn.
/// </summary>
[RequireComponent(typeof(EnemyMoveShadow))]
public class GenericEnemyScript : MonoBehaviour
{
    public SpriteRenderer EnemyRenderer;
    public AbstractMover Follower;

    private void Awake()
    {
        GetComponent<EnemyMoveShadow>().ParentEnemy = this;
    }
}
