/// <summary>
/// Quest result of a run, as InGame_UI and UIResult read it: 0 free mode, 1 success, 2 failure.
/// </summary>
public class QuestStatsState {
	public const int NotCompleted = 0;
	public const int Complete = 1;
	public const int Fail = 2;
}
