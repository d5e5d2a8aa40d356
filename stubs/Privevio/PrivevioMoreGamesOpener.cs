// Stands in for the maker's "more games" screen: shown only when a test sets ShouldShowMoreGames.
using System;
using UnityEngine;

public static class PrivevioMoreGamesOpener
{
    public static bool ShouldShowMoreGames;

    // Raised when the screen closes; true if the player clicked a game.
    public static event Action<bool> OnClosed;

    // Nobody can click on it here, so it closes at once with nothing clicked.
    public static void Open()
    {
        Debug.Log("MoreGames: shown");
        if (OnClosed != null) OnClosed(false);
    }
}
