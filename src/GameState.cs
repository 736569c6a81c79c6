/// <summary>
/// Game phases; the runner moves only in PrepareRun, Normal and Beginner.
/// </summary>
public enum GameState
{
	Menu,
	MenuEndShowLight,
	PrepareRun,
	Normal,
	Pause,
	Waiting,
	ShowSucessAnim,
	GameFail,
	QueryRevive,
	QueryBuyDrag,
	QueryGotoStore,
	ActivateGame,
	Gift,
	GameLevel,
	Beginner
}
