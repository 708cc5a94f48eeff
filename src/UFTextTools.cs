using System;
using UnityEngine;

public class UFTextTools
{
	public static string GetCurrencyFormat(int number)
	{
		// N0 uses the current culture's group separator: 1234567 gives "$1,234,567" under en-US.
		string result = "$" + number.ToString("N0");
		return result;
	}

	public static string GetCurrencyFormatWithoutSymbol(int number)
	{
		string result = number.ToString("N0");
		return result;
	}

	public static string GetTimeFormat(float seconds)
	{
		TimeSpan t = TimeSpan.FromSeconds(seconds);
		// Whole days count as hours: 90061 seconds gives "25:01:01".
		string result = ((int)t.TotalHours).ToString("D2") + ":" + t.Minutes.ToString("D2") + ":" + t.Seconds.ToString("D2");
		return result;
	}

	public static int[] GetIntArrayFromString(string content, char splitChar)
	{
		// Empty pieces, such as one left by a trailing separator, are skipped.
		string[] strArr = content.Split(new char[] { splitChar }, StringSplitOptions.RemoveEmptyEntries);
		int[] intArr = new int[strArr.Length];
		for (int i = 0; i < intArr.Length; i++)
		{
			intArr[i] = int.Parse(strArr[i]);
		}
		return intArr;
	}

	public static float[] GetFloatArrayFromString(string content, char splitChar)
	{
		string[] strArr = content.Split(new char[] { splitChar }, StringSplitOptions.RemoveEmptyEntries);
		float[] floatArr = new float[strArr.Length];
		for (int i = 0; i < floatArr.Length; i++)
		{
			floatArr[i] = float.Parse(strArr[i]);
		}
		return floatArr;
	}

	/// <summary>
	/// The text is lowercased first. Allowed are CJK 4E00-9FFF, codes 48-57, 97-122, 65-90 and 45.
	/// Returns true with the first other character, otherwise ch is a space.
	/// </summary>
	public static bool ContainsIllegalChar(string content, out char ch)
	{
		char[] chars = content.ToLower().ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			int code = Convert.ToInt32(chars[i]);
			if (!IsChineseLetter(code))
			{
				if (code < 48 || code > 57)
					if (code < 97 || code > 122)
						if (code < 65 || code > 90)
							if (code != 45)
							{
								ch = chars[i];
								return true;
							}
			}
		}
		ch = ' ';
		return false;
	}

	public static bool IsChineseLetter(int code)
	{
		int chfrom = Convert.ToInt32("4e00", 16);
		int chend = Convert.ToInt32("9fff", 16);
		if (code >= chfrom && code <= chend)
		{
			return true;
		}
		return false;
	}
}
