/*
 * Static logging helpers around Debug.Log; the Log overloads print only while LOG_MESSAGE is true,
 * while the CustomDebug array dumps always print.
 */
using System;
using UnityEngine;

public class DebugTools : UFSingleton<DebugTools>
{
	public static bool LOG_MESSAGE = true;
	public static int debugTimes;

	void Start()
	{
	}

	/// <summary>
	/// Each message's ToString is followed by three spaces, so a null element throws
	/// NullReferenceException.
	/// </summary>
	public static void Log(params System.Object[] messages)
	{
		if (LOG_MESSAGE)
		{
			string result = string.Empty;
			foreach (var message in messages)
			{
				result += message.ToString() + "   ";
			}
			Debug.Log(result);
		}
	}

	public static void Log(string tag, string message)
	{
		if (LOG_MESSAGE)
		{
			Debug.Log("<color=cyan>" + tag + "</color> : " + message);
		}
	}

	/// <summary>
	/// The color string goes into a rich-text color tag, so a color name such as red or a hex value
	/// works.
	/// </summary>
	public static void Log(string tag, string message, string color)
	{
		if (LOG_MESSAGE)
		{
			Debug.Log("<color=" + color + ">" + tag + "</color> : " + message);
		}
	}

	public static void CustomDebug<T>(T[] t_Array)
	{
		string mess = string.Empty;
		for (int i = 0; i < t_Array.Length; i++)
		{
			mess += t_Array[i] + "  ";
		}
		Debug.Log(mess);
	}

	public static void CustomDebug<T>(T[,] t_Array)
	{
		string mess = string.Empty;
		for (int i = 0; i < t_Array.GetLength(0); i++)
		{
			for (int j = 0; j < t_Array.GetLength(1); j++)
			{
				mess += t_Array[i, j].ToString() + "  ";
			}
			mess += "\n";
		}
		Debug.Log(mess);
	}

	void Update()
	{
	}

	void OnDrawGizmos()
	{
	}
}
