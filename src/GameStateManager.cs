/*
 * Global game state, set to Intro when the class first initializes.
 */
using UnityEngine;

public static class GameStateManager {
    public static GameState GameState { get; set; }

    static GameStateManager() {
        GameState = GameState.Intro;
    }
}
