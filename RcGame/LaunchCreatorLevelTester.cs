/*
 * Builds a level file name from a text field, hands it to SaveManager as the level to load and
 * then loads the DefaultLevel scene. LoadWithSequence first creates a LevelSequence object from
 * the inspector data, so it exists before that scene load.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaunchCreatorLevelTester : MonoBehaviour
{
    public InputField InputFieldInstance;
    public LevelSequence.SingleLevelData[] _levelSequence;

	public void LoadLevel () 
    {
        // Any ".json" is stripped before one is appended, so "castle" and "castle.json" both
        // become "castle.json".
        string levelSaveName = InputFieldInstance.text.Replace(".json", string.Empty) + ".json";
        print(levelSaveName);
        SaveManager.SetLevelToLoadOverride(levelSaveName);
        Application.LoadLevel("DefaultLevel");
    }

    public void LoadWithSequence()
    {
        GenerateSequenceObject();
        LoadLevel();
    }

    public void GenerateSequenceObject()
    {
        LevelSequence prevLevelSeqObj = FindObjectOfType<LevelSequence>();
        // If a LevelSequence already exists, it is kept unchanged and no new one is made.
        if (prevLevelSeqObj != null)
        {
            Debug.LogError("A LevelSequence object is already present, this should not happen!");
            return;
        }
        var go = new GameObject("LevelSequence");
        var levelSeqComponent = go.AddComponent<LevelSequence>();
        levelSeqComponent.SetLevelSequence(_levelSequence);
    }
}
