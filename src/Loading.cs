using BRAVONIA.UI;

/// <summary>
/// Starts a new game without reloading the scene: the objects are reset through GameDataInit, and
/// the garage's reset leads on through InitGarage to InGame.InitLevel.
/// </summary>
public static class Loading
{
    public static void LoadGameScene()
    {
        GameDataInit.NewGame();
        Garage.single.InitData();
    }
}
