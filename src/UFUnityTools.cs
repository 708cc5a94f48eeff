using UnityEngine;
using System.Diagnostics;
using UnityEngine.UI;
using System.IO;
using System;

public class UFUnityTools
{
	/// <summary>
	/// Screen to UI position.
	/// </summary>
	/// <returns>The UI position.</returns>
	/// <param name="screenPosition">Screen position.</param>
	public static Vector3 ScreenToUIPosition(Vector3 screenPosition)
	{
		// Maps screen pixels to coordinates centred on the canvas. The screen centre maps to (0,
		// 0), and the right edge maps to half the canvas width.
		Vector2 canvasSize = UFSingleton<UFUIManager>.Instance.GetCanvasSize();
		Vector3 pos = new Vector3(canvasSize.x * (screenPosition.x / Screen.width) - canvasSize.x / 2,
			canvasSize.y * (screenPosition.y / Screen.height) - canvasSize.y / 2, 0);
		return pos;
	}

	/// <summary>
	/// Finds the hidden game object.
	/// </summary>
	/// <returns>The hidden game object.</returns>
	/// <param name="explicitPath">Explicit path.</param>
	/// <param name="hiddenPath">Hidden path.</param>
	public static GameObject FindHiddenGameObject(string explicitPath, string hiddenPath)
	{
		// GameObject.Find sees only active objects, while Transform.Find also reaches inactive
		// children. A missing root throws, and the catch turns that into null.
		try
		{
			GameObject hiddenObj = GameObject.Find(explicitPath).transform.Find(hiddenPath).gameObject;
			return hiddenObj;
		}
		catch
		{
			return null;
		}
	}

	/// <summary>
	/// Finds the hidden transform.
	/// </summary>
	/// <returns>The hidden transform.</returns>
	/// <param name="explicitPath">Explicit path.</param>
	/// <param name="hiddenPath">Hidden path.</param>
	public static Transform FindHiddenTransform(string explicitPath, string hiddenPath)
	{
		try
		{
			Transform hiddenObj = GameObject.Find(explicitPath).transform.Find(hiddenPath);
			return hiddenObj;
		}
		catch
		{
			return null;
		}
	}

	/// <summary>
	/// Sets the parent. Ensure the transform scale and position
	/// </summary>
	/// <param name="currentTran">Current tran.</param>
	/// <param name="parentTran">Parent tran.</param>
	public static void SetParent(Transform currentTran, Transform parentTran)
	{
		currentTran.SetParent(parentTran);
		currentTran.localPosition = Vector3.zero;
		currentTran.localScale = Vector3.one;
	}

	public static void DestroyAllChildObject(Transform parent)
	{
		if (parent == null)
		{
			UnityEngine.Debug.LogError("Transform为空");
			return;
		}
		// Destroy is deferred to the end of the frame, so childCount stays stable while this loop
		// runs.
		for (int i = 0; i < parent.childCount; i++)
		{
			UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Sets the child object state.
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="state">If set to <c>true</c> state.</param>
	public static void SetChildObjectState(Transform parent, bool state)
	{
		if (parent == null)
		{
			UnityEngine.Debug.LogError("Transform为空");
			return;
		}
		for (int i = 0; i < parent.childCount; i++)
		{
			parent.GetChild(i).gameObject.SetActive(state);
		}
	}

	/// <summary>
	/// axis should be unit length. This is the half-angle form: axis (0,0,1) with 90 gives (0, 0,
	/// sin45, cos45).
	/// </summary>
	public static Quaternion GetQuaternionByAxisAndAngle(Vector3 axis, float angle)
	{
		angle /= 2f;
		Quaternion q = new Quaternion((axis.x * Mathf.Sin(angle * Mathf.Deg2Rad)), (axis.y * Mathf.Sin(angle * Mathf.Deg2Rad)), (axis.z * Mathf.Sin(angle * Mathf.Deg2Rad)), Mathf.Cos(angle * Mathf.Deg2Rad));
		return q;
	}

	public static void GenerateTextFile(string content, string fileSavePath, string fileName, bool autoOpen = false)
	{
		UnityEngine.Debug.Log(content);
		// An empty path or file name falls back to a built-in default.
		if (string.IsNullOrEmpty(fileSavePath))
		{
			fileSavePath = "/Users/mivadex/Documents/Texts";
		}
		if (string.IsNullOrEmpty(fileName))
		{
			fileName = "text.txt";
		}
		CheckPath(fileSavePath);

		string path = fileSavePath + "/" + fileName;
		// FileMode.Create overwrites any existing file.
		using (FileStream fs = new FileStream(path, FileMode.Create))
		{
			byte[] data = System.Text.Encoding.UTF8.GetBytes(content);
			fs.Write(data, 0, data.Length);
		}

		if (autoOpen)
		{
			Process.Start(path);
		}
	}

	static void CheckPath(string filePath)
	{
		// File.Exists is false for directories, so CreateDirectory is always called. It does
		// nothing if the directory already exists.
		if (!File.Exists(filePath))
		{
			Directory.CreateDirectory(filePath);
		}
	}

	public static IPhoneDeviceType GetDeviceType()
	{
		// Uses the long-to-short side ratio, independent of orientation. 2048x1536 gives 1.33
		// (IPad), 1334x750 gives 1.78 (IPhone), and 2436x1125 gives 2.17 (IPhoneX).
		float max = Screen.height > Screen.width ? Screen.height : Screen.width;
		float min = Screen.height > Screen.width ? Screen.width : Screen.height;
		IPhoneDeviceType type;
		float scale = max / min;
		if (scale < 1.34f)
		{
			type = IPhoneDeviceType.IPad;
		}
		else if (scale < 2.1f)
		{
			type = IPhoneDeviceType.IPhone;
		}
		else
		{
			type = IPhoneDeviceType.IPhoneX;
		}
		return type;
	}

	/// <summary>
	/// Gets the streaming data path.
	/// </summary>
	/// <returns>The streaming data path.</returns>
	public static string GetStreamingDataPath()
	{
		// A jar URL into the APK's assets folder on Android, the streaming assets folder elsewhere.
		return Application.platform == RuntimePlatform.Android ? "jar:file://" + Application.dataPath + "!/assets" : Application.streamingAssetsPath;
	}

	/// <summary>
	/// Compares the Sunday-based week start of today and of yesterday. The result is false only
	/// when today is Sunday.
	/// </summary>
	public static bool IsNextWeek()
	{
		DateTime now = DateTime.Now;
		DateTime lastTime = DateTime.Now.AddDays(-1);
		DateTime startWeek = now.AddDays(0 - (int)now.DayOfWeek).Date; //本周日期
		DateTime lastWeek = lastTime.AddDays(0 - (int)lastTime.DayOfWeek).Date;//上周日期
		return startWeek.Equals(lastWeek);
	}
}
