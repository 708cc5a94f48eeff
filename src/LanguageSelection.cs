using UnityEngine;

/// <summary>
/// Attach this script to a UIPopupList, then fill in its event callback Functions using the LanguageSelection script's functions.
/// 
/// For mobile platforms there is an easier solution -- take a look at the Localization Wizard (Tools -> NGUI -> Create from Spreadsheet...).
/// It creates a similar but specialized dropdown you can use instead.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Awake () { mList = GetComponent<UIPopupList>(); Refresh(); }
	void Start () { EventDelegate.Add(mList.onChange, delegate() { Localization.language = UIPopupList.current.value; }); }

	/// <summary>
	/// Essential to do in case there are multiple RC instances across scenes.
	/// </summary>

	public void Refresh ()
	{
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.Clear();
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i) mList.items.Add(Localization.knownLanguages[i]);
			mList.value = Localization.language;
		}
	}
}
