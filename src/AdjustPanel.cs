/*
 * Once on Awake, sets the RectTransform's side offsets so the panel stretches edge to edge, inset
 * horizontally by a fixed margin only on iPhone X devices.
 */
using UnityEngine;

public class AdjustPanel : MonoBehaviour
{
	private void Awake()
	{
		if (UFUnityTools.GetDeviceType() == IPhoneDeviceType.IPhoneX)
		{
			base.GetComponent<RectTransform>().offsetMin = new Vector2(GameData.IPHONEX_OFFSET_DISTANCE_H, 0f);
			base.GetComponent<RectTransform>().offsetMax = new Vector2(-GameData.IPHONEX_OFFSET_DISTANCE_H, 0f);
		}
		else
		{
			base.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
			base.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
		}
	}
}
