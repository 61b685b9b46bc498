using UnityEngine;

/// <summary>
/// Turns the player at corners. turnSpeed is the rate the camera eases with.
/// </summary>
public class PlayerTurnController : MonoBehaviour
{
    public static PlayerTurnController Instance;

    public float turnSpeed = 5;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>The point on the road's centre line level with the player.</summary>
    public Vector3 GetPlayerCenterPos()
    {
        return PlayerController.Instance.transform.position;
    }
}
