// The host's part: the game scene's objects, as the engine builds them from the scene file.
using UnityEngine;

public static partial class Scenes
{
    public static void BuildGameScene()
    {
    }
}
