/*
 * Links speaker names in one dialog sequence to scene objects that are set up in the inspector.
 * GetMapper scans every DialogObjectMapper in the scene and returns the first one whose sequence
 * id matches. A caller then reads the speakers either as a whole dictionary or one name at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogObjectMapper : MonoBehaviour
{
	[System.Serializable]
	public class DialogObjectMap
	{
		public string SpeakerName;
		public GameObject SpeakerObject;
	}


	[SerializeField]
	private DialogObjectMap[] _maps;

	[SerializeField]
	private string _dialogSequenceId;

	public static DialogObjectMapper GetMapper(string dialogSequenceId)
	{
		DialogObjectMapper[] mappers = FindObjectsOfType<DialogObjectMapper>();

		foreach(DialogObjectMapper mapper in mappers)
		{
			if (mapper.IsDialog(dialogSequenceId))
			{
				return mapper;
			}
		}

		return null;
	}

	public bool IsDialog(string dialogSequenceId)
	{
		return (dialogSequenceId == this._dialogSequenceId);
	}

	public Dictionary<string, GameObject> GetMap()
	{
		Dictionary<string, GameObject> speakerMap = new Dictionary<string, GameObject>();

		// Returns null rather than an empty dictionary when no entries are set, so callers must
		// check for null.
		if (this._maps == null || this._maps.Length <= 0)
		{
			return null;
		}

		foreach(DialogObjectMap map in this._maps)
		{
			// Dictionary.Add throws on a repeated speaker name, while GetObject simply returns the
			// first match.
			speakerMap.Add(map.SpeakerName, map.SpeakerObject);
		}


		return speakerMap;
	}

	public GameObject GetObject(string speaker)
	{
		if (this._maps == null || this._maps.Length <= 0)
		{
			return null;
		}

		foreach(DialogObjectMap map in this._maps)
		{
			if (speaker == map.SpeakerName)
			{
				return map.SpeakerObject;
			}
		}

		return null;
	}

	private void Start()
	{

	}
}
