/*
 * Firecracker sent to a given position. SetFire stores the target and resets speed and turn rate.
 * Each unpaused Update bends the up axis toward the target and moves along it, and on arrival the
 * firecracker despawns to ItemPool and explodes. The explosion plays an effect and a sound, and
 * triggers the hit animation of every obstacle whose Item-tagged collider lies within 6 units.
 */
using UnityEngine;
using PathologicalGames;

/// <summary>
/// 正常点击攻击boss
/// </summary>
public class NormalFireCrackerFlyAttackProp : PropBase
{
    private SpawnPool itemPool;
    private Transform selfTran;
    private bool isFly;
    private Vector3 targetPos;
    private float speed = 50;
    private float speedAcc = 1f;
    private float maxSpeed = 180;
    private Vector3 bossOffset = new Vector3(0, 3.5f, 0);
    private float angleSpeed = 0.1f;
    void Start()
    {
        itemPool = PoolManager.Pools["ItemPool"];
    }
    public void SetFire(Vector3 targetPos)
    {
        selfTran = transform;
        this.targetPos = targetPos ;
        isFly = true;
        angleSpeed = 0.1f;
        speed = 50;
        // A random roll within ±30° makes the first moves arc before the rocket lines up on the
        // target.
        transform.rotation = Quaternion.Euler(0, 0, Random.Range(-30f, 30f));
    }
    void Update()
    {
        if (GameData.Instance.IsPause)
            return;
        if (isFly)
            UpdateFlyToTarget();
    }
    /// <summary>
    /// 飞向目标位置 到达后爆炸 然后消失
    /// </summary>
    void UpdateFlyToTarget()
    {
        if (angleSpeed < 100)
        {
            // This ramps faster than the boss-homing version. At 1 per frame, speed goes from 50
            // to the 180 cap in 130 frames.
            angleSpeed += 0.06f;
        }
        if (speed < maxSpeed)
        {
            speed += speedAcc;
        }
        Vector3 moveDir = targetPos - selfTran.position;
        Vector3 newUp = Vector3.Lerp(selfTran.up, moveDir, angleSpeed * Time.deltaTime);
        selfTran.up = newUp;
        selfTran.Translate(0, speed * Time.deltaTime, 0);
        // Arrival means coming within 1 unit of the target, or within one step at speed.
        if (Vector3.Distance(selfTran.position, targetPos) < Mathf.Max(1, speed * Time.deltaTime))
        {
            gameObject.SetActive(false);
            itemPool.Despawn(transform);
            isFly = false;
            Explode();
        }
    }

    private void Explode()
    {
        SceneParticleController.Instance.PlayParticle("FX_daodan02_hg", transform.position + PlayerController.Instance.GetPlayerDir() * -2, 1.5f);
        AudioManger.Instance.PlaySound(AudioManger.SoundName.FireCracker);
        Collider[] colliders = Physics.OverlapSphere(transform.position, 6);
        for (int i = 0; i < colliders.Length; ++i)
        {
            if (colliders[i].CompareTag("Item")) // 障碍物
            {
                // The obstacle component may sit on a parent of the collider that was hit.
                ObstacleBase obstacle = colliders[i].GetComponentInParent<ObstacleBase>();
                if (obstacle != null)
                {
                    obstacle.BeAttackedAnimation();                      
                }     
            }
        }     
    }

}
