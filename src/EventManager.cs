/*
 * Routes events, keyed by EventKey, to multicast delegates held in one dictionary, with overloads
 * for zero to three arguments. AddEvent and DelEvent first pass through CheckAddDelegate. It
 * creates an empty entry for a new key and, with a logged error, rejects a handler whose delegate
 * type differs from what the key already holds, so each key keeps one signature. TriggerEvent
 * casts the stored delegate back to the caller's signature and invokes the whole chain. If any
 * handler throws, the catch removes the entire combined delegate, not only the failing handler, so
 * later triggers on that key log instead of calling anything.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// 为了统一消息事件
/// </summary>
public class EventManager : MonoSingleton<EventManager> 
{
	/// <summary>
	/// Delegate shapes for zero to three arguments; a key's stored delegate must be exactly one of
	/// these, with the same type arguments.
	/// </summary>
	public delegate void CallBack();
	public delegate void CallBack<T>(T arg0);
	public delegate void CallBack<T, U>(T arg0, U arg1);
	public delegate void CallBack<T, U, V>(T arg0, U arg1, V arg2);

	/// <summary>
	/// A value may be null: CheckAddDelegate inserts null for a new key, and removing the last
	/// handler leaves null.
	/// </summary>
	private readonly Dictionary<EventKey, Delegate> eventDic = new Dictionary<EventKey, Delegate>();
	public void AddEvent(EventKey key, CallBack callBack)
	{
		if (CheckAddDelegate(key, callBack))
		{
			// Combining with a null entry yields the new handler itself, so the first registration
			// needs no special case.
			eventDic[key] = (CallBack)eventDic[key] + callBack;
		}
	}

	public void AddEvent<T>(EventKey key, CallBack<T> callBack)
	{
		if (CheckAddDelegate(key, callBack))
		{
			eventDic[key] = (CallBack<T>)eventDic[key] + callBack;
		}
	}
	public void AddEvent<T, U>(EventKey key, CallBack<T, U> callBack)
	{
		if (CheckAddDelegate(key, callBack))
		{
			eventDic[key] = (CallBack<T, U>)eventDic[key] + callBack;
		}
	}
	public void AddEvent<T, U, V>(EventKey key, CallBack<T, U, V> callBack)
	{
		if (CheckAddDelegate(key, callBack))
		{
			eventDic[key] = (CallBack<T, U, V>)eventDic[key] + callBack;
		}
	}

	/// <summary>
	/// Subtraction removes the last matching occurrence, so a handler added twice still runs once
	/// after one DelEvent; a key never seen before is left with a null entry.
	/// </summary>
	public void DelEvent(EventKey key, CallBack callBack)
	{
		if (CheckAddDelegate(key, callBack))
		{
			eventDic[key] = (CallBack)eventDic[key] - callBack;
		}
	}
	public void DelEvent<T>(EventKey key, CallBack<T> callBack)
	{
		if (CheckAddDelegate(key, callBack))
		{
			eventDic[key] = (CallBack<T>)eventDic[key] - callBack;
		}
	}
	public void DelEvent<T, U>(EventKey key, CallBack<T, U> callBack)
	{
		if (CheckAddDelegate(key, callBack))
		{
			eventDic[key] = (CallBack<T, U>)eventDic[key] - callBack;
		}
	}
	public void DelEvent<T, U, V>(EventKey key, CallBack<T, U, V> callBack)
	{
		if (CheckAddDelegate(key, callBack))
		{
			eventDic[key] = (CallBack<T, U, V>)eventDic[key] - callBack;
		}
	}

	private bool CheckAddDelegate(EventKey key, Delegate callBack)
	{
		if (!eventDic.ContainsKey(key))
		{
			eventDic.Add(key, null);
		}
		Delegate list = eventDic[key];
		if (list != null && list.GetType() != callBack.GetType())
		{
			Debug.LogError("callBack type is error: type must" + list.GetType());
			return false;
		}
		return true;
	}
	/// <summary>
	/// Stricter check that fails, with a log, when the key is missing or holds no handlers.
	/// </summary>
	private bool CheckDelDelegate(EventKey key, Delegate callBack)
	{
		if (!eventDic.ContainsKey(key))
		{
			Debug.LogError("not find this type:" + key);
			return false;
		}
		Delegate list = eventDic[key];
		if (list == null)
		{
			Debug.LogError("this event list is null:" + key);
			return false;
		}
		if (list.GetType() != callBack.GetType())
		{
			Debug.LogError("callBack type is error: type must" + list.GetType());
			return false;
		}
		return true;
	}

	public void TriggerEvent(EventKey key)
	{
		// An unknown key is ignored without logging.
		if (eventDic.TryGetValue(key, out Delegate list))
		{
			// The as-cast also yields null when the stored delegate has another signature, so that
			// case logs the same message as an emptied key.
			CallBack callBack = list as CallBack;
			if (callBack != null)
			{
				try
				{
					callBack();
				}
				catch (Exception e)
				{
					// Subtracts the whole chain from itself, leaving the key null; handlers after
					// the one that threw did not run this time.
					DelEvent(key, callBack);
					Debug.LogError("error:" + e.Message);
				}
			}
			else
			{
				Debug.LogError("this event list is null:" + key);
			}
		}
	}
	public void TriggerEvent<T>(EventKey key, T arg0)
	{
		if (eventDic.TryGetValue(key, out Delegate list))
		{
			CallBack<T> callBack = list as CallBack<T>;
			if (callBack != null)
			{
				try
				{
					callBack(arg0);
				}
				catch (Exception e)
				{
					this.DelEvent(key, callBack);
					Debug.LogError("error:" + e.Message);
				}
			}
			else
			{
				Debug.LogError("this event list is null:" + key);
			}
		}
	}
	public void TriggerEvent<T, U>(EventKey key, T arg0, U arg1)
	{
		if (eventDic.TryGetValue(key, out Delegate list))
		{
			CallBack<T, U> callBack = list as CallBack<T, U>;
			if (callBack != null)
			{
				try
				{
					callBack(arg0, arg1);
				}
				catch (Exception e)
				{
					this.DelEvent(key, callBack);
					Debug.LogError("error:" + e.Message);
				}
			}
			else
			{
				Debug.LogError("this event list is null:" + key);
			}
		}
	}
	public void TriggerEvent<T, U, V>(EventKey key, T arg0, U arg1, V arg2)
	{
		if (eventDic.TryGetValue(key, out Delegate list))
		{
			CallBack<T, U, V> callBack = list as CallBack<T, U, V>;
			if (callBack != null)
			{
				try
				{
					callBack(arg0, arg1, arg2);
				}
				catch (Exception e)
				{
					this.DelEvent(key, callBack);
					Debug.LogError("error:" + e.Message);
				}
			}
			else
			{
				Debug.LogError("this event list is null:" + key);
			}
		}
	}
}
