using UnityEngine;

/// <summary>
/// A bullet of the helper, fired by BossModelBulletManager: it flies along its forward (the
/// player's direction), paused with the game, and hits the current boss once it reaches it. It is
/// recycled after the hit, after lifeTime, or when there is no boss.
/// </summary>
public class BossModelBullet : MonoBehaviour
{
    public float speed = 100;
    public float attackHP = 5;
    public float lifeTime = 2;
    private float flyTime;
    public bool isFiring;

    public void StartFire()
    {
        flyTime = 0;
        isFiring = true;
    }

    void Update()
    {
        if (!isFiring || GameData.Instance.IsPause)
            return;
        transform.position += transform.forward * speed * Time.deltaTime;
        flyTime += Time.deltaTime;
        BossBase boss = BossManager.Instance.currentBoss;
        if (boss != null && Vector3.Dot(boss.transform.position - transform.position, transform.forward) <= 0)
        {
            boss.BeAttack(attackHP);
            Recycle();
        }
        else if (boss == null || flyTime > lifeTime)
        {
            Recycle();
        }
    }

    void Recycle()
    {
        isFiring = false;
        BossModelBulletManager.Instance.Recycle(transform);
    }
}
