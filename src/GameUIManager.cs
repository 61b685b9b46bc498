using UnityEngine;

/// <summary>
/// The game scene's boxes, kept as UIManager keeps the menu's.
/// </summary>
public class GameUIManager : UIManager
{
    public static new GameUIManager Instance;

    void Awake()
    {
        Instance = this;
        InitBoxes();
    }
}
