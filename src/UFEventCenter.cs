/*
 * Runs the game's events through one static table that maps each UFGameEvent to a combined
 * delegate. AddListener and RemoveListener, in all three arities, funnel into Add and Remove, and
 * BroadCast invokes whatever Get finds.
 */
using System;
using System.Collections.Generic;

public enum UFGameEvent
{
	OnGameEnter,
	OnGameStart,
	OnGameEnd,
	OnGameReset,
	OnGameReplay,
	OnStartPressed,
	OnEnterSelectPage,
	OnSelectValid,
	OnVehicleSelect,
	OnPostureSelect,
	OnTempUnlockVehicle,
	OnCoinsChange,
	OnEnterShop,
	Pay_OnPaymentFinish
}

/// <summary>
/// Event bus keyed by UFGameEvent. A listener is removed by an equal delegate, so a new delegate to
/// the same method removes it.
/// </summary>
public static class UFEventCenter
{
	public delegate void UFEventDeliver();

	public delegate void UFEventDeliver<T>(T arg1);

	public delegate void UFEventDeliver<T1, T2>(T1 arg1, T2 arg2);

	private static Dictionary<UFGameEvent, Delegate> eventTable = new Dictionary<UFGameEvent, Delegate>();

	public static void AddListener(UFGameEvent eventType, UFEventDeliver handler)
	{
		Add(eventType, handler);
	}

	public static void AddListener<T>(UFGameEvent eventType, UFEventDeliver<T> handler)
	{
		Add(eventType, handler);
	}

	public static void AddListener<T1, T2>(UFGameEvent eventType, UFEventDeliver<T1, T2> handler)
	{
		Add(eventType, handler);
	}

	public static void RemoveListener(UFGameEvent eventType, UFEventDeliver handler)
	{
		Remove(eventType, handler);
	}

	public static void RemoveListener<T>(UFGameEvent eventType, UFEventDeliver<T> handler)
	{
		Remove(eventType, handler);
	}

	public static void RemoveListener<T1, T2>(UFGameEvent eventType, UFEventDeliver<T1, T2> handler)
	{
		Remove(eventType, handler);
	}

	public static void BroadCast(UFGameEvent eventType)
	{
		// The as-cast gives null when the event's listeners have another signature, so a broadcast
		// with the wrong argument types calls nothing and reports nothing.
		UFEventDeliver call = Get(eventType) as UFEventDeliver;
		if (call != null)
		{
			call();
		}
	}

	public static void BroadCast<T>(UFGameEvent eventType, T arg1)
	{
		UFEventDeliver<T> call = Get(eventType) as UFEventDeliver<T>;
		if (call != null)
		{
			call(arg1);
		}
	}

	public static void BroadCast<T1, T2>(UFGameEvent eventType, T1 arg1, T2 arg2)
	{
		UFEventDeliver<T1, T2> call = Get(eventType) as UFEventDeliver<T1, T2>;
		if (call != null)
		{
			call(arg1, arg2);
		}
	}

	private static void Add(UFGameEvent eventType, Delegate handler)
	{
		// Combining with a null entry gives the handler itself. Combining with a delegate of
		// another type throws ArgumentException, so each event keeps one signature.
		eventTable[eventType] = Delegate.Combine(Get(eventType), handler);
	}

	private static void Remove(UFGameEvent eventType, Delegate handler)
	{
		// Delegate.Remove takes off the last matching entry; removing the last listener leaves
		// null under the key, which BroadCast treats as having no listeners.
		eventTable[eventType] = Delegate.Remove(Get(eventType), handler);
	}

	private static Delegate Get(UFGameEvent eventType)
	{
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		return d;
	}
}
