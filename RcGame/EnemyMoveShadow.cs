/*
 * Builds a separate shadow object that stands in for an enemy while a bee draws. On Start it
 * creates the object at the enemy's transform, adds sprite, animator and sorting components based
 * on the enemy's own, and subscribes to each bee's draw events. When a draw begins with isFirst
 * set, the real enemy is made transparent and the shadow is placed at the enemy's original
 * position. When drawing ends or the path resets, the shadow is sent off screen and the enemy
 * becomes opaque again. ParentEnemy must be assigned before Start runs.
 */
using UnityEngine;

public class EnemyMoveShadow : MonoBehaviour
{
    public GenericEnemyScript ParentEnemy
    {
        get; set;
    }

    SpriteRenderer _shadowSprite;
    Animator _shadowAnimator;

    float _beeCumulativeDistance;
    int _previousNodeIndex = -1;

    float _elapsedTime;

    void Start()
    {
        if (!ParentEnemy)
        {
            Debug.LogWarning("[EnemyMoveShadow] ParentEnemy is not set!");
            return;
        }
        
        // The new object is a scene root rather than a child of the enemy, so OnDestroy has to
        // destroy it explicitly.
        GameObject shadowObject = new GameObject("EShadow_" + ParentEnemy.name);

        TransformTools.CopyTransformTo(ParentEnemy.transform, shadowObject.transform);
        
        _shadowSprite = GeneralTools.AddComponent<SpriteRenderer>(shadowObject, ParentEnemy.GetComponent<SpriteRenderer>());
        _shadowSprite.sortingLayerName = SortingLayers.FOREGROUND;
        _shadowAnimator = GeneralTools.AddComponent<Animator>(shadowObject, ParentEnemy.GetComponent<Animator>());
        GeneralTools.AddComponent<DynamicSortingOrder>(shadowObject, ParentEnemy.GetComponent<DynamicSortingOrder>());

        foreach (BeeScript bee in Singleton<GameControl>.Instance.bees)
        {
            if (bee == null)
            {
                // A null entry ends the whole method with return, so bees after it in the list are
                // not subscribed.
                return;
            }

            bee.OnDrawBegin += OnBeeDrawBegin;
            bee.OnDrawUpdate += OnBeeDrawing;
            bee.OnDrawEnd += OnBeeDrawEnd;
            bee.OnDrawResetPath += OnBeeDrawEnd;
        }
    }

    /// <summary>
    /// The shadow goes with its enemy, and the bees stop calling into it. When the level itself is
    /// unloaded, both go with it.
    /// </summary>
    void OnDestroy()
    {
        // The shadow sprite is unset when Start returned early. In that case, or when the
        // GameControl singleton is already gone, there is nothing to destroy or unsubscribe.
        if (!_shadowSprite || !Singleton<GameControl>.Instance)
        {
            return;
        }
        Destroy(_shadowSprite.gameObject);
        foreach (BeeScript bee in Singleton<GameControl>.Instance.bees)
        {
            if (bee == null)
            {
                return;
            }

            bee.OnDrawBegin -= OnBeeDrawBegin;
            bee.OnDrawUpdate -= OnBeeDrawing;
            bee.OnDrawEnd -= OnBeeDrawEnd;
            bee.OnDrawResetPath -= OnBeeDrawEnd;
        }
    }

    void OnBeeDrawBegin(BeeScript bee, bool isFirst)
    {
        // Later draw begins, where isFirst is false, leave both the enemy and the shadow
        // untouched.
        if (isFirst)
        {
            ColourTools.SetAlpha(ParentEnemy.EnemyRenderer, 0f);
            
            // Teleport the shadow sprite to the spawn point of the enemy
            _shadowSprite.transform.position = ParentEnemy.Follower.OriginalPosition;
        }
    }

    void OnBeeDrawing(BeeScript bee, Vector3 previousTouchPosition, Vector3 currentTouchPosition, bool pointAdded)
    {
    }

    void OnBeeDrawEnd(BeeScript bee)
    {
        // Both draw-end and reset-path events land on this one-argument handler, which forwards to
        // the overload below.
        OnBeeDrawEnd(bee, false);
    }

    void OnBeeDrawEnd(BeeScript bee, bool isColouringLevel = false)
    {
        // Move the shadow sprite off screen
        _shadowSprite.transform.position = new Vector3(-9999, -9999, 1);
        // Restores the opacity that OnBeeDrawBegin set to zero.
        ColourTools.SetAlpha(ParentEnemy.EnemyRenderer, 1f);
    }
}
