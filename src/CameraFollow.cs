using UnityEngine;

/// <summary>
/// The main game camera, which follows the player.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public static CameraFollow Instance;

    void Awake()
    {
        Instance = this;
    }
}
