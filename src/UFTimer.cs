/*
 * A countdown that survives app restarts by saving its wall-clock deadline and remaining loop
 * count in PlayerPrefs, under keys built from UFTimerManager prefixes plus timerName. StartTimer
 * resumes from a stored deadline; with none, it either starts a run or ends at once. RestartTimer
 * spends a loop and writes a new deadline. UpdateTimer, called each frame by UFTimerManager,
 * advances currentTime and calls TimeOver at endTime. In-session times use Time.time, so only the
 * deadline links runs across sessions.
 */
using System;
using System.Globalization;
using UnityEngine;

public class UFTimer
{
    /// <summary>
    /// 计时器名
    /// </summary>
    public UFTimerName timerName;

    /// <summary>
    /// 是否忽略TimeScale
    /// </summary>
    bool ignoreTimeScale;

    /// <summary>
    /// 计算首次加载时间
    /// </summary>
    bool countFirstTime;

    /// <summary>
    /// 倒计时开始时事件
    /// </summary>
    public Action onStart;


    /// <summary>
    /// 倒计时暂停时事件
    /// </summary>
    public Action onPause;

    /// <summary>
    /// 倒计时更新时事件
    /// </summary>
    public Action onUpdate;


    public Action onEnd;

    public Action onLoopsOver;

    #region Construct
    /// <summary>
    /// 以计时秒数为时长的构造函数
    /// </summary>
    /// <param name="_duration">时长</param>
    /// <param name="_loopTimes">循环次数，为 -1 时表示无限循环</param>
    /// <param name="_countFirstTime">是否起始时就提交时间</param>
    /// <param name="_ignoreTimeScale">是否忽略TimeScale</param>
    public UFTimer(UFTimerName _timerName, float _duration, int _loopTimes, bool _countFirstTime, bool _ignoreTimeScale)
    {
        timerName = _timerName;
        duration = _duration;
        // Assigning here writes PlayerPrefs, so each construction resets the stored loop count to
        // _loopTimes.
        loopTimes = _loopTimes;
        countFirstTime = _countFirstTime;
        ignoreTimeScale = _ignoreTimeScale;
    }

    /// <summary>
    /// 以结束日期为时长构造函数
    /// </summary>
    /// <param name="_endTime">截止日期</param>
    /// <param name="_loopTimes">循环次数，为 -1 时表示无限循环</param>
    /// <param name="_countFirstTime">是否起始时就提交时间</param>
    /// <param name="_ignoreTimeScale">是否忽略TimeScale</param>
    public UFTimer(UFTimerName _timerName, DateTime _endTime, int _loopTimes, bool _countFirstTime, bool _ignoreTimeScale)
    {
        timerName = _timerName;
        TimeSpan restTime = _endTime - DateTime.Now;
        // Seconds from now to _endTime, negative if that moment has passed.
        duration = (float)restTime.TotalSeconds;
        loopTimes = _loopTimes;
        countFirstTime = _countFirstTime;
        ignoreTimeScale = _ignoreTimeScale;
    }

    #endregion


    #region Variables

    /// <summary>
    /// 倒计时是否已开始 
    /// </summary>
    public bool isStart { get; private set; }

    /// <summary>
    /// 倒计时是否结束
    /// </summary>
    public bool timerOver
    {
        get
        {
            // Also true before any start, since endTime and currentTime are both 0.
            return restTime <= 0;
        }
    }

    
    /// <summary>
    /// 倒计时循环次数
    /// </summary>
    public int loopTimes
    {
        get
        {
            // The key is the prefix plus the enum's name, so timers with different names keep
            // separate counts.
            return PlayerPrefs.GetInt(UFTimerManager.LOOP_TIMES_STRING + timerName, 0);
        }
        private set
        {
            PlayerPrefs.SetInt(UFTimerManager.LOOP_TIMES_STRING + timerName, value);
        }
    }

    /// <summary>
    /// 开始时间
    /// </summary>
    public float startTime { get; private set; }

    /// <summary>
    /// 持续时间
    /// </summary>
    public float duration { get; private set; }

    /// <summary>
    /// 当前时间
    /// </summary>
    public float currentTime { get; private set; }

    /// <summary>
    /// 结束时间
    /// </summary>
    public float endTime { get; private set; }

    /// <summary>
    /// 剩余时间 
    /// </summary>
    public float restTime
    {
        get
        {
            if (endTime - currentTime > 0)
            {
                return endTime - currentTime;
            }
            return 0f;
        }
    }

    /// <summary>
    /// 将剩余时间转为时间格式 时:分:秒
    /// </summary>
    public string restTimeInFormat
    {
        get
        {
            TimeSpan span = TimeSpan.FromSeconds(restTime);
            // Hours come from TotalHours and are not wrapped, so 3725 s gives 01:02:05 and 90000 s
            // gives 25:00:00.
            string restTimeInFormat = ((int)span.TotalHours).ToString("D2") + ":" + span.Minutes.ToString("D2") + ":" + span.Seconds.ToString("D2");
            return restTimeInFormat;
        }
    }

    /// <summary>
    /// 计时进度
    /// </summary>
    public float progress
    {
        get
        {
            // With duration 60 and 15 s elapsed this is 0.25. After resuming, startTime is
            // back-dated, so time spent closed counts as progress.
            float progress = ((currentTime - startTime) / (endTime - startTime));
            progress = Mathf.Clamp01(progress);
            return progress;
        }
    }

    /// <summary>
    /// 是否是第一次记录
    /// </summary>
    private bool IsFirstRecord
    {
        get
        {
            return PlayerPrefs.GetString(UFTimerManager.LAST_RECORD_TIME_STRING + timerName, string.Empty) == string.Empty;
        }
    }

    /// <summary>
    /// 最后一次记录时间
    /// </summary>
    public DateTime lastRecordTime
    {
        get
        {
            // The stored value is the deadline RestartTimer computes as now plus duration,
            // round-tripped as an invariant-culture string.
            return Convert.ToDateTime(PlayerPrefs.GetString(UFTimerManager.LAST_RECORD_TIME_STRING + timerName,
                string.Empty), CultureInfo.InvariantCulture);
        }
        private set
        {
            PlayerPrefs.SetString(UFTimerManager.LAST_RECORD_TIME_STRING + timerName, value.ToString(CultureInfo.InvariantCulture));
        }
    }

    #endregion

    #region Methods

    #region Public

    /// <summary>
    /// 赋值计时器对应的事件（赋值前，最好是先调用 UFTimer的ClearEvent 重置一下所有事件绑定）
    /// </summary>
    /// <param name="_onStart"></param>
    /// <param name="_onUpdate"></param>
    /// <param name="_onEnd"></param>
    /// <param name="_onPause"></param>
    /// <param name="_onLoopsOver"></param>
    public void BindingTimerEvent(Action _onStart, Action _onUpdate, Action _onEnd, Action _onPause = null,Action _onLoopsOver = null)
    {
        this.onStart = _onStart;
        this.onUpdate = _onUpdate;
        this.onEnd = _onEnd;
        this.onPause = _onPause;
        this.onLoopsOver = _onLoopsOver;
    }

    /// <summary>
    /// 清理事件绑定
    /// </summary>
    public void ClearEvent()
    {
        this.onStart = null;
        this.onUpdate = null;
        this.onPause = null;
        this.onEnd = null;
        this.onLoopsOver = null;
    }

    /// <summary>
    /// 启动计时器
    /// </summary>
    public void StartTimer()
    {
        // With no stored deadline, countFirstTime decides whether a run starts now or the timer
        // ends at once through TimeOver and stays ended until RestartTimer is called.
        if (this.IsFirstRecord) //第一次记录
        {
            if (countFirstTime) //是否计算最开始记录时间
            {
                RestartTimer();
            }
            else
            {
                TimeOver();
            }
        }
        else //之前有记录，则继续
        {
            ContinueTimer();
        }
    }

    void ContinueTimer()
    {
        // Example: with duration 3600, reopening the app 1200 s after the deadline was written
        // gives restTime_float 2400. That sets endTime to Time.time + 2400 and startTime 1200 s in
        // the past, so progress resumes at one third.
        TimeSpan restTime = lastRecordTime - System.DateTime.Now;
        float restTime_float = (float)restTime.TotalSeconds;
        if (restTime_float < 0) //倒计时已经经过活着超时
        {
            TimeOver();
        }
        else
        {
            isStart = true;
            currentTime = Time.time;
            endTime = Time.time + restTime_float;
            startTime = endTime - duration;
            if (onStart != null)
            {
                onStart();
            }
        }
    }

    /// <summary>
    /// （重）启动计时器
    /// </summary>
    public void RestartTimer()
    {
        //循环次数 -1 表示无限循环
        if (loopTimes != -1)
        {
            // Example: _loopTimes 2 allows two runs. The third call drops the count below 0, fires
            // onLoopsOver and queues the timer's removal. With 0, the first call already ends the
            // loops.
            loopTimes--;
            if (loopTimes < 0)
            {
                this.onLoopsOver?.Invoke();
                UFTimerManager.Instance.RemoveTimer(timerName);
                return;
            }
        }

        // Saving now plus duration lets ContinueTimer resume the same run after the app is
        // reopened.
        lastRecordTime = System.DateTime.Now.AddSeconds(this.duration);

        isStart = true;
        //设置时间参数
        startTime = Time.time;
        currentTime = Time.time;
        endTime = Time.time + duration;

        if (onStart != null)
        {
            onStart();
        }
    }

    public void UpdateTimer()
    {
        if (!isStart)
        {
            return;
        }
        if (ignoreTimeScale) //不计算游戏暂停时间 
        {
            // Unscaled time keeps counting while Time.timeScale is 0, while scaled time pauses or
            // stretches with it.
            currentTime += Time.unscaledDeltaTime;
        }
        else //使用TimeScale变速减速来调整计时器
        {
            currentTime += Time.deltaTime;
        }

        if (currentTime >= endTime)
        {
            // TimeOver clears isStart, so onEnd fires once and updates stop. Nothing here starts
            // the next loop; that needs another RestartTimer call.
            TimeOver();
        }
        else
        {
            if (onUpdate != null)
            {
                onUpdate();
            }
        }
    }

    public void TimeOver()
    {
        isStart = false;
        if (onEnd != null)
        {
            onEnd();
        }

    }
    #endregion

    #region Private

    #endregion

    #endregion
}
