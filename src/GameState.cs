/*
 * The game's states, held in GameMgr.gameState, between which input and UI code switch.
 */
using System;
//游戏状态
[Serializable]
public enum GameState {
	Cover,
	Start,
	Running,
	Paused,
	Dead
}
