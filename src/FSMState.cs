/// <summary>
/// A state of an FSMSystem; the system runs its OnEnter, OnExit, OnUpdate and OnCoroutineUpdate.
/// </summary>
[System.Serializable]
public class FSMState {
	public virtual void OnEnter () {
	}
	public virtual void OnExit () {
	}
	public virtual void OnUpdate () {
	}
	public virtual void OnCoroutineUpdate () {
	}
}
