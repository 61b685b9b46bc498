using UnityEngine;

/// <summary>
/// Turns the player at corners. turnSpeed is the rate the camera eases with.
/// </summary>
public class PlayerTurnController : MonoBehaviour
{
    public static PlayerTurnController Instance;

    public float turnSpeed = 5;
    /// <summary>The distance between two lanes.</summary>
    public float laneWidth = 1.7f;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>The point on the road's centre line level with the player.</summary>
    public Vector3 GetPlayerCenterPos()
    {
        Transform player = PlayerController.Instance.transform;
        return player.position - player.right * laneWidth * ((int)PlayerController.Instance.laneType - (int)LaneType.Center);
    }
}
