/// <summary>
/// 小游戏状态: SpawnerScript spawns only while Playing.
/// </summary>
public enum GameState
{
    Intro = 0,
    Playing,
}
