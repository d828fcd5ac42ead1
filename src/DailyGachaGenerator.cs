using UnityEngine;
using System;

/// <summary>
/// The daily free chest: available once a calendar day, counted from the last draw time that
/// PlayerProgressionData keeps (seconds since 2015-01-01, as the fuel timer counts).
/// </summary>
public class DailyGachaGenerator : MonoBehaviour {

	static DailyGachaGenerator _instance;
	public static DailyGachaGenerator Instance {
		get { return _instance; }
	}

	void Awake () {
		_instance = this;
	}

	/// <summary>
	/// True when no chest was drawn today.
	/// </summary>
	public bool DailyGacha () {
		DateTime lastGacha = new DateTime(2015, 1, 1, 0, 0, 0).AddSeconds(PlayerProgressionData.Instance.PlayerLastGacha);
		return lastGacha.Date < DateTime.Now.Date;
	}

	public void SetLastTime () {
		TimeSpan span = DateTime.Now.Subtract(new DateTime(2015, 1, 1, 0, 0, 0));
		PlayerProgressionData.Instance.SetLastGacha(span.TotalSeconds);
	}
}
