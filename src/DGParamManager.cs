using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's online parameters. Here they come from Resources/Configs/DGParams, one "name = value"
/// a line.
/// </summary>
public class DGParamManager : Singleton<DGParamManager>
{
	public const string PARAMS_PATH = "Configs/DGParams";

	private Dictionary<string, int> parameters = new Dictionary<string, int>();

	private void Awake()
	{
		TextAsset text = Resources.Load<TextAsset>(PARAMS_PATH);
		if (text == null)
		{
			return;
		}
		foreach (string line in text.text.Split('\n'))
		{
			string[] pair = line.Split('=');
			int value;
			if (pair.Length == 2 && int.TryParse(pair[1].Trim(), out value))
			{
				this.parameters[pair[0].Trim()] = value;
			}
		}
		SDKController.SDKLog("parameters read: " + this.parameters.Count + " at " + Time.realtimeSinceStartup.ToString("0.0") + " s", "DGParam");
	}

	/// <summary>
	/// The parameter's value, or defaultValue when it is not set.
	/// </summary>
	public int GetParam_Int(DGParamsType type, int defaultValue)
	{
		int value;
		if (this.parameters.TryGetValue(type.ToString(), out value))
		{
			return value;
		}
		return defaultValue;
	}
}
