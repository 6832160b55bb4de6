/// <summary>
/// The screen state GeneralManager holds; GameManager plays only during Game.
/// </summary>
public enum MenuPhase {
	MainMenu,
	Game,
	Paused
}
