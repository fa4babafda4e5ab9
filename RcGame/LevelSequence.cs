using UnityEngine;

/// <summary>
/// The levels to play in order, created by LaunchCreatorLevelTester.
/// </summary>
public class LevelSequence : MonoBehaviour
{
    [System.Serializable]
    public class SingleLevelData
    {
        public string LevelName;
    }

    private SingleLevelData[] _levels;

    public SingleLevelData[] Levels
    {
        get
        {
            return _levels;
        }
    }

    public void SetLevelSequence(SingleLevelData[] levels)
    {
        _levels = levels;
    }
}
