using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the level: begins it once every component has started, spends blanc on the drawn paths,
/// sends the bees along them to the midpoint, and restarts the level when a trap empties blanc.
/// </summary>
public class GameControl : Singleton<GameControl>
{
    public float maxBlanc = 100f;
    public float blanc = 100f;

    [SerializeField]
    private float _costPerUnit = 10f;

    [SerializeField]
    private float _fadeDuration = 0.5f;

    private List<BeeScript> _bees;
    private bool _canDraw;
    private bool _isMoving;
    private int _arrivedBees;
    private int _midpointCount;

    public event Action OnPlayPressed;
    public event Action OnMidpointReached;
    public event Action OnGameOverPostFade;
    public event Action<bool?> OnToggleUi;

    /// <summary>
    /// The scene's bees, the blue one first. Found on first use too, so that other components can
    /// read them in their Start.
    /// </summary>
    public List<BeeScript> bees
    {
        get
        {
            if (_bees == null)
            {
                FindBees();
            }
            return _bees;
        }
    }

    public float fractionBlanc
    {
        get
        {
            return blanc / maxBlanc;
        }
    }

    public float CostPerUnit
    {
        get
        {
            return _costPerUnit;
        }
    }

    private void Start()
    {
        blanc = maxBlanc;
        StartCoroutine(BeginLevel());
    }

    /// <summary>
    /// Waits one frame so that every other component's Start has run (DialogCanvas makes its queue
    /// there), then begins the level.
    /// </summary>
    private IEnumerator BeginLevel()
    {
        yield return null;

        PPrefWrapper.DeleteKey(PlayerPrefString.RESTARTLEVEL);
        FindBees();
        foreach (LevelSerializable serializable in FindObjectsOfType<LevelSerializable>().OrderBy(s => s.PlayOrder))
        {
            serializable.BeginPlay();
        }
        foreach (IRestartable restartable in FindRestartables())
        {
            restartable.SaveState();
        }
        foreach (IngameInitializable initializable in FindObjectsOfType<IngameInitializable>())
        {
            initializable.OnInitialize();
        }
        StartIntro();
        if (DialogCanvas.Instance)
        {
            DialogCanvas.Instance.QueueLevelStartDialogs();
        }
    }

    private void Update()
    {
        if (Input.GetButtonDown("HideUi") && OnToggleUi != null)
        {
            OnToggleUi(null);
        }
    }

    private void FindBees()
    {
        _bees = FindObjectsOfType<BeeScript>().OrderBy(b => b.CompareTag(Tags.BLUE) ? 0 : 1).ToList();
    }

    private static IEnumerable<IRestartable> FindRestartables()
    {
        return FindObjectsOfType<MonoBehaviour>().OfType<IRestartable>();
    }

    /// <summary>
    /// The level's intro decides when drawing starts; without one it starts at once.
    /// </summary>
    private void StartIntro()
    {
        ILevelIntro intro = FindObjectsOfType<MonoBehaviour>().OfType<ILevelIntro>().FirstOrDefault();
        if (intro != null)
        {
            intro.StartIntro();
        }
        else
        {
            EnableDrawing();
        }
    }

    /// <summary>
    /// Every bee's path length times the cost per unit; nothing while the paid paths are followed.
    /// </summary>
    public float TotalPathCost()
    {
        return _isMoving ? 0 : bees.Sum(b => b.PathLength) * _costPerUnit;
    }

    public BeeScript GetBeeScript(string tag)
    {
        return bees.Find(b => b.CompareTag(tag));
    }

    public GameObject GetBee(string tag)
    {
        BeeScript bee = GetBeeScript(tag);
        return bee ? bee.gameObject : null;
    }

    public bool IsDrawing()
    {
        return bees.Any(b => b.IsDrawing);
    }

    public bool IsMoving()
    {
        return _isMoving;
    }

    public bool GetCanDraw()
    {
        return _canDraw && !_isMoving;
    }

    public void EnableDrawing()
    {
        _canDraw = true;
    }

    public bool BeesPathReady()
    {
        return bees.Count > 0 && bees.All(b => b.isValidPath);
    }

    public void SetTrailRenderVisibility(bool visible)
    {
        foreach (BeeScript bee in bees)
        {
            bee.GetComponent<LineRenderer>().enabled = visible;
        }
    }

    /// <summary>
    /// Pays the paths' cost and sends every bee along its path.
    /// </summary>
    public void Play()
    {
        blanc -= TotalPathCost();
        _isMoving = true;
        _arrivedBees = 0;
        foreach (BeeScript bee in bees)
        {
            bee.FollowPath(OnBeeArrived);
        }
        if (OnPlayPressed != null)
        {
            OnPlayPressed();
        }
    }

    private void OnBeeArrived()
    {
        _arrivedBees++;
        if (_arrivedBees < bees.Count)
        {
            return;
        }

        _isMoving = false;
        foreach (BeeScript bee in bees)
        {
            bee.ClearPath();
        }
        _midpointCount++;
        if (OnMidpointReached != null)
        {
            OnMidpointReached();
        }
        if (DialogCanvas.Instance)
        {
            DialogCanvas.Instance.QueueMidpointDialog(_midpointCount);
        }
    }

    /// <summary>
    /// Takes a trap's damage from blanc. At zero the game is over: the bees stop and the level
    /// restarts behind a fade to black.
    /// </summary>
    public void TakeDamage(float damage)
    {
        blanc -= damage;
        if (blanc > 0)
        {
            return;
        }

        blanc = 0;
        _isMoving = false;
        _canDraw = false;
        foreach (BeeScript bee in bees)
        {
            bee.GetComponent<AbstractMover>().StopMoving();
        }
        ScreenFade.Instance.FadeToBlack(Restart, _fadeDuration, true);
    }

    private void Restart()
    {
        PPrefWrapper.SetInt(PlayerPrefString.RESTARTLEVEL, 1);
        foreach (IRestartable restartable in FindRestartables())
        {
            restartable.RestoreState();
        }
        blanc = maxBlanc;
        _midpointCount = 0;
        foreach (BeeScript bee in bees)
        {
            bee.ClearPath();
        }
        foreach (IngameInitializable initializable in FindObjectsOfType<IngameInitializable>())
        {
            initializable.OnPostRestart();
        }
        // With the RESTARTLEVEL pref set, the intro only enables drawing.
        StartIntro();
        if (OnGameOverPostFade != null)
        {
            OnGameOverPostFade();
        }
        ScreenFade.Instance.FadeToClear(null, _fadeDuration, true, false);
    }
}
