/*
 * Collects, per rod id, the exp gained during a session in a list that starts empty at Awake. The
 * level-up screen later reads this list directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class RodUsageManager : MonoBehaviour
{
	public List<RodUsage> _rodItems;
	private static RodUsageManager _instance;
	public static RodUsageManager Instance {
		get {
			return _instance;
		}
	}

	void Awake ()
	{
		_instance = this;

		_rodItems = new List<RodUsage>();
	}

	void Start ()
	{

	}

	/// <summary>
	/// Duplicate ids are merged: adding (7, 20) and then (7, 15) leaves a single entry with 35.
	/// </summary>
	public void AddRodUsage (int rodId, int exp)
	{

		for (int i = 0; i < _rodItems.Count; i++) {
			if(_rodItems[i]._rodId == rodId)
			{
				_rodItems[i]._expGain += exp;
				return;
			}
		}

		_rodItems.Add (new RodUsage (rodId, exp));
	}

	public class RodUsage
	{
		public int _rodId;
		public int _expGain;
		public RodUsage(int rodId, int exp)
		{
			_rodId = rodId;
			_expGain = exp;
		}
	}
}
