/// <summary>
/// Sets up the level, raises OnGameStarted, then runs its waves.
/// </summary>
public class SequenceSpawner : GlobalBehaviour<SequenceSpawner> {
    public event GameEvent OnGameStarted;

    private void Awake() {
        InitInstance();
    }
}
