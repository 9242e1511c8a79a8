/*
 * Serializable game screen states, with None as the last value.
 */
using System;
using UnityEngine;

[Serializable]
public enum GameState
{
        MainMenu,
        LevelSelection,
        GamePlay,
        Pause,
        GameOver,
        Options,
        SearchingScreen,
		None
}
