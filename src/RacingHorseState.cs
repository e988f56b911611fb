/// <summary>
/// Life cycle of a runner during a race and its replay.
/// </summary>
public enum RacingHorseState
{
	Stanby,
	Waiting,
	Run,
	Goal,
	Result,
	Replay,
	ReplayGoal
}
