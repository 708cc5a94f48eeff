/*
 * Once on Awake, nudges a UI element inward by the iPhone X offset along the configured direction,
 * adding to its anchored position.
 */
using UnityEngine;

public class IPhoneXAdjust : MonoBehaviour
{
	private void Awake()
	{
		Vector2 anchoredPosition = new Vector2(0f, 0f);
		if (this.direction == AdjustDirection.Up)
		{
			anchoredPosition = new Vector2(0f, -GameData.IPHONEX_OFFSET_DISTANCE_V);
		}
		else if (this.direction == AdjustDirection.Down)
		{
			anchoredPosition = new Vector2(0f, GameData.IPHONEX_OFFSET_DISTANCE_V);
		}
		else if (this.direction == AdjustDirection.Left)
		{
			anchoredPosition = new Vector2(GameData.IPHONEX_OFFSET_DISTANCE_H, 0f);
		}
		else if (this.direction == AdjustDirection.Right)
		{
			anchoredPosition = new Vector2(-GameData.IPHONEX_OFFSET_DISTANCE_H, 0f);
		}
		// e.g. Up moves the element down by IPHONEX_OFFSET_DISTANCE_V; any other direction value
		// adds zero.
		base.GetComponent<RectTransform>().anchoredPosition += anchoredPosition;
	}

	public AdjustDirection direction = AdjustDirection.Left;
}
