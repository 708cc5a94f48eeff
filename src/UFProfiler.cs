/*
 * Times named tasks in real seconds: StartTask stamps Time.realtimeSinceStartup under the name,
 * and EndTask logs the elapsed time through DebugTools under the Profiler tag, then forgets the
 * name.
 */
using System.Collections.Generic;
using UnityEngine;

public class UFProfiler
{
	static Dictionary<string, float> dic_tasks = new Dictionary<string, float>();

	static Dictionary<string, CountTimeData> countTaskDic = new Dictionary<string, CountTimeData>();

	public class CountTimeData
	{
		public int countTimes;
		public float startTime;
		public float totalTime;

		public float averageTime
		{
			get
			{
				// With countTimes 0 this float division gives infinity or NaN, not an exception.
				return totalTime / countTimes;
			}
		}
	}

	public static void StartTask(string taskName)
	{
		// Starting a task that is already running restarts its clock.
		if (!dic_tasks.ContainsKey(taskName))
		{
			dic_tasks.Add(taskName, Time.realtimeSinceStartup);
		}
		else
		{
			dic_tasks[taskName] = Time.realtimeSinceStartup;
		}
	}

	public static void EndTask(string taskName)
	{
		// An EndTask with no matching start does nothing; after logging, the name must be started
		// again.
		if (dic_tasks.ContainsKey(taskName))
		{
			float time = Time.realtimeSinceStartup - dic_tasks[taskName];
			DebugTools.Log("Profiler", taskName + " - " + time);
			dic_tasks.Remove(taskName);
		}
	}

	/// <summary>
	/// Counts the task.
	/// </summary>
	/// <param name="taskName">Task name.</param>
	public static void StartCountTask(string taskName)
	{
		if (countTaskDic.ContainsKey(taskName))
		{
		}
	}

	public static void CountTime(string taskName)
	{
	}

	public static void EndCountTask(string taskName)
	{

	}
}
