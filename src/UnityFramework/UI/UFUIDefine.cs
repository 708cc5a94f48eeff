/*
 * Shared settings for the UI framework: resource paths, container names, render mode, and
 * animation and toast timings, all as mutable statics, plus a helper that builds a form's prefab
 * path.
 */
using UnityEngine;

namespace UnityFramework.UI
{
	public class UFUIDefine
	{
		
		public static string ROOT_CANVAS_PREFAB_PATH = "Prefabs/UI";

		
		public static string UIFORM_PREFAB_PATH = "Prefabs/UI/UIForms";

		
		public static string ROOT_CANVAS_NAME = "RootCanvas";

		
		public static string NORMAL_CONTAINER_NAME = "Normal";

		
		public static string FIXED_CONTAINER_NAME = "Fixed";

		
		public static string ROLL_TEXT_CONTAINER_NAME = "Roll";

		
		public static string POPUP_CONTAINER_NAME = "Popup";

		
		public static string TOAST_CONTAINER_NAME = "Toast";

		
		public static string UIMASK_NAME = "UIMask";

		
		public static RenderMode RENDER_MODE = RenderMode.ScreenSpaceCamera;

		
		public static int SLIDE_DISTANCE = 600;

		
		/// <summary>
		/// Multiplier on popup and slide durations; 2 doubles them.
		/// </summary>
		public static float UIFORM_ANIMATION_SPEED = 1f;

		
		public static bool AUTO_HIDE_FREEZED_POPUP;

		
		public static bool PLAY_ANIMATION_ON_REDISPLAY;

		
		public static float TOAST_FORM_DURATION = 1.5f;

		
		public static float TOAST_GRADIENT_SPEED = 1.5f;

		
		public static float ROLL_TEXT_SPEED = 60f;

		
		public static string GetUIFormPath(UIFormName uiFormName)
		{
			// e.g. a form value named Login gives "Prefabs/UI/UIForms/Login", so each enum name
			// must match its prefab's file name.
			return UFUIDefine.UIFORM_PREFAB_PATH + "/" + uiFormName.ToString();
		}
	}
}
