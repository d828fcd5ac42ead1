/*
 * Restores fuel earned while away, then runs a countdown to the next unit. It sends mm:ss text, or
 * MAX once fuel reaches 5, through EventManager. Times are seconds since a fixed epoch. They are
 * compared against the stored last time and the per-unit generation time in PlayerProgressionData.
 */
using UnityEngine;
using System.Collections;

public class FuelCounter : MonoBehaviour {

	double _playerLastTime;
	private int fuelTime;
	void Start () {
		_playerLastTime = PlayerProgressionData.Instance.PlayerLastTime;
		fuelTime = PlayerProgressionData.Instance.FuelGenTime;
		CountingFuel();
	}

	void CountingFuel(){
		System.TimeSpan t = System.DateTime.Now.Subtract(new System.DateTime(2015,1,1,0,0,0));
		double secondsSinceJan1_2015_UTC = t.TotalSeconds;

		int num = 0;
		int timer = 0;

		if (fuelTime != 0){
			 // With fuelTime 300 and 1000 s elapsed, num is 3 and timer is 300 − 100 = 200. A
			 // fuelTime of 0 skips this and leaves both at 0.
			 num = ((int)(secondsSinceJan1_2015_UTC - _playerLastTime)) / fuelTime;
			 timer = fuelTime - (((int)(secondsSinceJan1_2015_UTC - _playerLastTime)) % fuelTime);
		}

		AddFuel(num);

		// The stored time moves forward only by whole units (900 s in the example above), so
		// partial progress carries over.
		double newTime = _playerLastTime + (num * fuelTime);

		PlayerProgressionData.Instance.SetPlayerLastTime(newTime);

		if (PlayerProgressionData.Instance.Playerfuel >= 5){
			FuelFull();
		}else{
			StartCoroutine(UpdateTimer(timer));
		}
	}

	private void AddFuel(int num){
		PlayerProgressionData.Instance.AddFuel(num);
	}

	void FuelFull(){
		EventManager.UpdateFuelTimerMethod("MAX");
	}

	IEnumerator UpdateTimer(int time){
		// Counts down from time to 0 inclusive, one second per tick. For example, 125 shows as
		// "02:05".
		for (int i = time; i >= 0; i --){
			string minute = 	(i/60).ToString();
			string seconds = 	(i % 60).ToString();

			if (minute.Length == 1) {
				minute = "0" + minute;
			}

			if (seconds.Length == 1) {
				seconds = "0" + seconds;
			}

			EventManager.UpdateFuelTimerMethod(minute + ":" + seconds);
			yield return new WaitForSeconds(1);
		}

		FinishingAnimate();
	}

	void FinishingAnimate(){
		AddFuel (1);
		// After a unit is granted, the stored time resets to the current moment.
		SetPlayerLastTime ();

		if (PlayerProgressionData.Instance.Playerfuel >= 5){
			FuelFull();
		}else{
			StartCoroutine(UpdateTimer(fuelTime));
		}
	}

	void SetPlayerLastTime(){

		System.TimeSpan t = System.DateTime.Now.Subtract(new System.DateTime(2015,1,1,0,0,0));
		double secondsSinceJan1_2015_UTC = t.TotalSeconds;

		PlayerProgressionData.Instance.SetPlayerLastTime(secondsSinceJan1_2015_UTC);
	}
}
