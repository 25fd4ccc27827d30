using UnityEngine;

/// <summary>
/// Builds the game's scenes in code, as Unity's scene files would, and registers them by name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Registers every scene and returns the name of the first one.
    /// </summary>
    public static string Register()
    {
        StandIn.RegisterScene("Game", () => { });
        return "Game";
    }
}
