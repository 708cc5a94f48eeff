/*
 * Owns the named UFTimer instances, ticks each one every frame from Update, and defines the
 * PlayerPrefs key prefixes the timers save under. Creating a timer with a known name returns the
 * existing one. Removal is deferred to the end of Update, so timers can remove themselves from
 * inside their own callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 跑动计时器计时管理
/// </summary>
public class UFTimerManager : UFSingleton<UFTimerManager>
{
    #region Variables
    public static string LAST_RECORD_TIME_STRING = "UFLastRecordTime";
    public static string REDUCE_LOOP_TIMES_STRING = "UFReduceLoopTimes";
    public static string LOOP_TIMES_STRING = "UFLoopTimes";

    /// <summary>
    /// 计时器列表
    /// </summary>
    private Dictionary<UFTimerName, UFTimer> timerList = new Dictionary<UFTimerName, UFTimer>();

    /// <summary>
    /// 要删除的计时器列表
    /// </summary>
    public List<UFTimerName> toRemovedList = new List<UFTimerName>();

    #endregion

    #region LifeCycle

    private void Update()
    {
        // Iterating over a copy lets callbacks create timers or queue removals during the loop
        // without changing the collection being enumerated.
        foreach (UFTimer timer in new List<UFTimer>(timerList.Values))
        {
            timer.UpdateTimer();
        }

        //移除倒计时列表中需要删除的倒计时对象
        if (toRemovedList.Count != 0)
        {
            // Queued timers are dropped only after this frame's updates, so a timer removed now
            // still gets one last UpdateTimer. A name queued twice is harmless, because
            // Dictionary.Remove ignores a missing key.
            for (int i = 0; i < toRemovedList.Count; i++)
            {
                timerList.Remove(toRemovedList[i]);
            }
            toRemovedList.Clear();
        }
    }
    #endregion

    #region Methods

    #region Public

    /// <summary>
    /// 创建计时器 - 不存在则创建计时器后返回
    /// </summary>
    /// <param name="timerName">计时器名</param>
    /// <param name="duration">持续时间(秒)</param>
    /// <param name="_loopTimes">循环次数，默认为 -1 无限循环</param>
    /// <param name="_countFirstTime">是否重置会话时间，默认不统计（即断线/程序崩溃/关机/重启后的重新计算时间）</param>
    /// <param name="_ignoreTimeScale">计时器是否受游戏暂停影响，默认不受影响（指使用TimeScale缩放时间相关的暂停）</param>
    /// <returns>返回计时器</returns>
    public UFTimer CreateTimer(UFTimerName timerName, float duration, int _loopTimes = -1, bool _countFirstTime = false,
        bool _ignoreTimeScale = true)
    {
        // If the name exists, the existing timer is returned unchanged and these arguments are
        // ignored.
        if (!timerList.ContainsKey(timerName))
        {
            timerList.Add(timerName, new UFTimer(timerName, duration, _loopTimes, _countFirstTime, _ignoreTimeScale));
        }

        return timerList[timerName];
    }

    /// <summary>
    /// 在指定的日期倒计时结束
    /// </summary>
    /// <param name="timerName"></param>
    /// <param name="_dateTime"></param>
    /// <param name="_loopTimes"></param>
    /// <param name="_countFirstTime"></param>
    /// <param name="_ignoreTimeScale"></param>
    /// <returns></returns>
    public UFTimer CreateTimer(UFTimerName timerName, DateTime _dateTime, int _loopTimes = -1, bool _countFirstTime = false,
        bool _ignoreTimeScale = true)
    {
        // Follows the same rule as the duration overload. The deadline becomes seconds-from-now
        // only when a new timer is built.
        if (!timerList.ContainsKey(timerName))
        {
            timerList.Add(timerName, new UFTimer(timerName, _dateTime, _loopTimes, _countFirstTime, _ignoreTimeScale));
        }

        return timerList[timerName];
    }

    /// <summary>
    /// 移除计时器 - 会将该计时器在下一帧移除
    /// </summary>
    /// <param name="timerName">计时器名--Enum</param>
    public void RemoveTimer(UFTimerName timerName)
    {
        // Unknown names are ignored, and the timer's saved loop count and deadline stay in
        // PlayerPrefs.
        if (this.timerList.ContainsKey(timerName))
        {
            this.toRemovedList.Add(timerName);
        }
    }

    /// <summary>
    /// 移除计时器 - 会将该计时器在下一帧移除，连同记录倒计时的Key也会移除
    /// </summary>
    /// <param name="timerName">计时器名--Enum</param>
    public void DeleteTimer(UFTimerName timerName)
    {
        // Deleting the deadline key makes the next StartTimer for this name treat it as a first
        // record, while the loop count key is kept.
        if (PlayerPrefs.HasKey(LAST_RECORD_TIME_STRING + timerName))
        {
            PlayerPrefs.DeleteKey(LAST_RECORD_TIME_STRING + timerName);
        }
        RemoveTimer(timerName);
    }


    /// <summary>
    /// 重启计时器
    /// </summary>
    /// <param name="timerName"></param>
    public void RestartTimer(UFTimerName timerName)
    {
        UFTimer timer;
        if (timerList.TryGetValue(timerName, out timer))
        {
            timer.RestartTimer();
        }
        else
        {
            // Unlike GetTimer, which returns null, this logs an unknown name as an error.
            UnityEngine.Debug.LogError("指定的计时器不存在:" + timerName);
        }
    }

    /// <summary>
    /// 获取计时器 - 若计时器不存在将返回Null
    /// </summary>
    /// <param name="timerName">计时器名--Enum</param>
    /// <returns>返回计时器</returns>
    public UFTimer GetTimer(UFTimerName timerName)
    {
        UFTimer timer;
        if (timerList.TryGetValue(timerName, out timer))
        {
            return timer;
        }
        return null;
    }
    #endregion

    #region Private

    #endregion

    #endregion
}
