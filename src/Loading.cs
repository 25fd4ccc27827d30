using BRAVONIA.UI;
using UnityEngine;

/// <summary>
/// Starts a game without reloading the scene: the objects are reset through GameDataInit, and
/// the garage's reset leads on through InitGarage to InGame.InitLevel. The scene holds one Loading,
/// which starts the first game once every object has woken.
/// </summary>
public class Loading : MonoBehaviour
{
    void Start()
    {
        LoadGameScene();
    }

    public static void LoadGameScene()
    {
        GameDataInit.NewGame();
        Garage.single.InitData();
    }
}
