using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MathTools
{
	/// <summary>
	/// Rounds to num decimal places: 3.14159 with 2 gives 314 / 100 = 3.14. A negative num returns
	/// f unchanged, and f * 10^num must fit in an int.
	/// </summary>
	public static float RoundToPoint(float f, int num)
	{
		if (num < 0)
			return f;
		int temp = Mathf.RoundToInt(f * Mathf.Pow(10, num));
		return temp / Mathf.Pow(10, num);
	}

	/// <summary>
	/// Sorts ascending in place. sortType 1 is quick, 2 is shell and 3 is heap. Any other value
	/// leaves the array untouched.
	/// </summary>
	public static void Sort(int[] numArray, int sortType = 1)
	{
		switch (sortType)
		{
			case 1:
				// For an empty array right is -1, so QuickSort does nothing.
				QuickSort(numArray, 0, numArray.Length - 1);
				break;
			case 2:
				ShellSort(numArray);
				break;
			case 3:
				HeapSort(numArray);
				break;
		}
	}

	/// <summary>
	/// According to the percent of possibility, return the result: true or false
	/// </summary>
	/// <returns><c>true</c>, if result by percent was gotten, <c>false</c> otherwise.</returns>
	/// <param name="percent">Percent.</param>
	public static bool GetResultByPercent(int percent)
	{
		// Random.Range with ints excludes the maximum, so num is 0..99. A percent of 0 never
		// succeeds and 100 always does.
		int num = Random.Range(0, 100);
		return num < percent;
	}

	public static int FloatToIntByDivisor(float number, int divisor)
	{
		// Rounds to the nearest multiple: 17 with divisor 5 gives 3.4, then 3, then 15. Halves
		// round to even, so 12.5 becomes 12.
		int result = Mathf.RoundToInt(number / divisor) * divisor;
		return result;
	}

	public static int FloorToIntByDivisor(float number, int divisor)
	{
		// Always rounds down: 17 with 5 gives 15, and -3 with 5 gives -5.
		int result = Mathf.FloorToInt(number / divisor) * divisor;
		return result;
	}

	/// <summary>
	/// Clamps the angle between two specified angle.
	/// </summary>
	/// <returns>The angle between two.</returns>
	/// <param name="angle">Original angle.</param>
	/// <param name="lower">Lower.</param>
	/// <param name="upper">Upper.</param>
	public static float ClampAngleBetweenTwo(float angle, float lower, float upper)
	{
		// Steps are whole turns. For example, 270 with range -180..180 becomes -90.
		while (angle < lower)
		{
			angle += 360f;
		}
		while (angle > upper)
		{
			angle -= 360f;
		}
		return angle;
	}

	/// <summary>
	/// Returns consecutive values from start: (5, 3) gives {5, 6, 7}.
	/// </summary>
	public static int[] GetArray(int start, int length)
	{
		int[] arr = new int[length];
		for (int i = 0; i < arr.Length; i++)
		{
			arr[i] = start + i;
		}
		return arr;
	}

	/// <summary>
	/// Gets the no repeat random array.
	/// </summary>
	/// <returns>The no repeat random array.</returns>
	/// <param name="start">Start.</param>
	/// <param name="length">Length.</param>
	public static int[] GetNoRepeatRandomArray(int start, int length)
	{
		int[] arr = new int[length];
		for (int i = 0; i < arr.Length; i++)
		{
			arr[i] = start + i;
		}

		// There are length random pair swaps. Since it only permutes, every value still appears
		// exactly once.
		for (int i = 0; i < arr.Length; i++)
		{
			Swap(arr, Random.Range(0, arr.Length), Random.Range(0, arr.Length));
		}

		return arr;
	}

	#region Sorting
	/// <summary>
	/// 快速排序.
	/// </summary>
	/// <param name="array">Array.</param>
	/// <param name="left">Left.</param>
	/// <param name="right">Right.</param>
	private static void QuickSort(int[] array, int left, int right)
	{
		if (right > left)
		{
			int pivotIndex = left;
			int pivotNewIndex = right;
			// The pivot is the middle value. It is read once, before swaps can move it.
			int pivotValue = array[(left + right) / 2];
			while (true)
			{
				while (pivotIndex < right && array[pivotIndex] < pivotValue)
					pivotIndex++;
				while (pivotNewIndex > left && array[pivotNewIndex] > pivotValue)
					pivotNewIndex--;
				if (pivotIndex == pivotNewIndex)
					break;
				else
				{
					// When both scans stop on equal values, a swap alone would not move either
					// index, so the right index steps first.
					if (array[pivotIndex] == array[pivotNewIndex])
						pivotNewIndex--;
					Swap(array, pivotIndex, pivotNewIndex);
				}
			}

			QuickSort(array, left, pivotIndex);
			QuickSort(array, pivotIndex + 1, right);
		}
	}

	/// <summary>
	/// 快速排序 -非递归实现.
	/// </summary>
	public static void QuickSortNoRev(int[] numArray)
	{
		// Ranges are pushed as left then right, so each pop yields right first.
		Stack<int> stack = new Stack<int>();
		stack.Push(0);//push first index
		stack.Push(numArray.Length - 1);//push last index
		while (stack.Count > 1)
		{
			int iRight = stack.Pop();//pop last index
			int iLeft = stack.Pop();//pop first index
			int iPivotrevLeft = iLeft;//Save temp iLeft
			int iPivotrevRight = iRight;//Save temp jRight
			// The first element is the pivot. The partition fills holes and writes the pivot back
			// where iLeft meets iRight.
			int temp = numArray[iLeft]; //Choose the baseline, without "exchange" 
			while (iLeft < iRight)
			{
				while (iLeft < iRight && temp <= numArray[iRight])
				{
					iRight--;
				}
				//It may be the first time iLeft<iRight condition is not satisfied 
				if (iLeft < iRight)
				{
					numArray[iLeft] = numArray[iRight];//The small insertion
				}
				while (iLeft < iRight && temp >= numArray[iLeft])
				{
					iLeft++;
				}
				//It may be iLeft<iRight condition is not satisfied 
				if (iLeft < iRight)
				{
					numArray[iRight] = numArray[iLeft];//The large insert
				}
			}
			numArray[iLeft] = temp;//Payment of the baseline

			if (iLeft == iRight)
			{
				if (iPivotrevLeft < iLeft - 1)
				{
					stack.Push(iPivotrevLeft);
					stack.Push(iLeft - 1);
				}
				if (iPivotrevRight > iLeft + 1)
				{
					stack.Push(iLeft + 1);
					stack.Push(iPivotrevRight);
				}
			}
		}
	}

	/// <summary>
	/// 希尔排序.
	/// </summary>
	/// <param name="numArray">Number array.</param>
	private static void ShellSort(int[] numArray)
	{
		// The gap halves each pass: length 10 gives gaps 5, 2 and 1. The final gap-1 pass is an
		// insertion sort.
		for (int gap = numArray.Length / 2; gap > 0; gap /= 2)
		{
			for (int j = gap; j < numArray.Length; j++)
			{
				for (int k = j; k - gap >= 0 && numArray[k - gap] > numArray[k]; k -= gap)
				{
					Swap(numArray, k - gap, k);
				}
			}
		}
	}

	/// <summary>
	/// 堆排序.
	/// </summary>
	/// <param name="numArray">Number array.</param>
	private static void HeapSort(int[] numArray)
	{
		// A max-heap is built from the last parent downward. The root is then swapped to the end
		// and the heap shrinks by one.
		for (int i = numArray.Length / 2 - 1; i >= 0; --i)
		{
			AdjustHeap(numArray, i, numArray.Length);
		}

		for (int i = numArray.Length - 1; i > 0; --i)
		{
			Swap(numArray, 0, i);
			AdjustHeap(numArray, 0, i);
		}
	}

	/// <summary>
	/// Sift-down: arr[i] is held in temp while larger children (2k+1, 2k+2) move up, and it lands
	/// in the freed slot.
	/// </summary>
	private static void AdjustHeap(int[] arr, int i, int length)
	{
		int temp = arr[i];
		for (int k = i * 2 + 1; k < length; k = k * 2 + 1)
		{
			if (k + 1 < length && arr[k + 1] > arr[k])
			{
				++k;
			}
			if (arr[k] > temp)
			{
				arr[i] = arr[k];
				i = k;
			}
			else
			{
				break;
			}
		}
		arr[i] = temp;
	}
	#endregion

	public static void Swap(int[] numArray, int i, int j)
	{
		int temp = numArray[i];
		numArray[i] = numArray[j];
		numArray[j] = temp;
	}
}
