using UnityEngine;

/// <summary>
/// A bullet fired by BossModelBulletManager along the player's direction.
/// </summary>
public class BossModelBullet : MonoBehaviour
{
    public bool isFiring;

    public void StartFire()
    {
        isFiring = true;
    }
}
