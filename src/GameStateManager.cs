using UnityEngine;

/// <summary>
/// Tracks an active state and an overall state, each with its own setter and getter.
/// </summary>
public interface GameStateManager
{
    //setzt den aktuellen Status und ändert ihn
    void ChangeGameState(Data.GameState newState);
    void ChangeOverallGameState(Data.GameState newState);
    //liest den Status aus
    Data.GameState ActiveGameState();
    Data.GameState OverallGameState();
}
