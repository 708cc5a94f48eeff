// Stand-in for the NGUI parts the game uses (global namespace): popup list, event delegates,
// NGUI's CSV localization (languages from the header row of Resources/Localization) and NGUITools.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;
	public EventDelegate(Callback callback) { this.callback = callback; }
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}
	public static void Execute(List<EventDelegate> list) { foreach (EventDelegate d in list.ToArray()) d.callback(); }
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<string> items = new List<string>();
	string mSelected;
	public string value
	{
		get { return mSelected; }
		set
		{
			mSelected = value;
			UIPopupList old = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = old;
		}
	}
	public void Clear() { items.Clear(); }
}

public static class Localization
{
	public static string[] knownLanguages
	{
		get
		{
			TextAsset csv = Resources.Load<TextAsset>("Localization");
			return csv == null ? null : csv.text.Split('\n')[0].Trim().Split(',').Skip(1).Select(s => s.Trim()).ToArray();
		}
	}
	public static string language
	{
		get { return PlayerPrefs.GetString("Language", knownLanguages?[0] ?? ""); }
		// This stub only saves a known language to PlayerPrefs; NGUI's setter also loads that
		// language and tells localized widgets to refresh.
		set { if (knownLanguages.Contains(value)) PlayerPrefs.SetString("Language", value); }
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
