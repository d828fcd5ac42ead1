using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Finite state machine on a component: the first state added is the current one, and its
/// OnCoroutineUpdate runs once a frame in a coroutine.
/// </summary>
public class FSMSystem : MonoBehaviour {

	List<FSMState> _states = new List<FSMState>();
	FSMState _currentState;

	public FSMState CurrentState {
		get { return _currentState; }
	}

	public void AddState (FSMState state) {
		if (state == null || _states.Contains(state)) {
			return;
		}
		_states.Add(state);
		if (_currentState == null) {
			_currentState = state;
			StartCoroutine(CoroutineUpdate());
		}
	}

	IEnumerator CoroutineUpdate () {
		while (true) {
			_currentState.OnCoroutineUpdate();
			yield return null;
		}
	}
}
