/*
 * Static uGUI helpers for building an Image object, toggling or recoloring child Images,
 * reparenting with reset local position and scale, and stretching a RectTransform to its anchors.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityFramework.Tools
{
	public class UITools
	{
		public static Image CreateImage(Vector2 _size, Sprite _sprite, string _name = "")
		{
			if (_name == string.Empty)
			{
				// An empty name falls back to the sprite's name, which needs a non-null sprite.
				_name = _sprite.name;
			}

			GameObject go = new GameObject(_name);
			// Adding Image also adds the RectTransform the size is set on; the new object has no
			// parent yet.
			Image image = go.AddComponent<Image>();
			image.sprite = _sprite;
			image.GetComponent<RectTransform>().sizeDelta = _size;

			return image;
		}

		/// <summary>
		/// Sets the child image state.
		/// </summary>
		/// <param name="parent">Parent.</param>
		/// <param name="state">If set to <c>true</c> state.</param>
		/// <param name="number">Number.--1 means all</param>
		public static void SetChildImageState(Transform parent, bool state, int number = -1)
		{
			if (parent == null)
			{
				Debug.LogError("Transform is null");
				return;
			}

			int count = 0;

			if (number == -1)
			{
				count = parent.childCount;
			}
			else
			{
				// Any value other than -1 is used as a count of the first children; a count above
				// childCount makes GetChild throw.
				count = number;
			}

			for (int i = 0; i < count; i++)
			{
				Image image = parent.GetChild(i).GetComponent<Image>();
				if (image != null)
				{
					image.enabled = state;
				}
			}
		}

		/// <summary>
		/// Sets the child image color.
		/// </summary>
		/// <param name="parent">Parent.</param>
		/// <param name="color">Color.</param>
		/// <param name="number">Number.--1 means all</param>
		public static void SetChildImageColor(Transform parent, Color color, int number = -1)
		{
			if (parent == null)
			{
				Debug.LogError("Transform is null");
				return;
			}

			int count = 0;

			if (number == -1)
			{
				count = parent.childCount;
			}
			else
			{
				count = number;
			}

			for (int i = 0; i < count; i++)
			{
				Image image = parent.GetChild(i).GetComponent<Image>();
				if (image != null)
				{
					image.color = color;
				}
			}
		}

		public static void SetParent(Transform currentTran, Transform parentTran)
		{
			// SetParent keeps the world position, then local position and scale are reset;
			// rotation is left as it is.
			currentTran.SetParent(parentTran);
			currentTran.localPosition = Vector3.zero;
			currentTran.localScale = Vector3.one;
		}

		public static void SetFullScreen(RectTransform rect)
		{
			// Zero offsets make the rect match its anchor area, which fills the parent only when
			// the anchors span 0..1.
			rect.offsetMax = new Vector2(0, 0);
			rect.offsetMin = new Vector2(0, 0);
			rect.localPosition = new Vector3(rect.localPosition.x, rect.localPosition.y, 0);
		}
	}
}
