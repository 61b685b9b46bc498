/*
 * Homing firecracker aimed at the current boss. SetFire, also run when the prop is collected,
 * records the boss, the damage and whether it deals damage. Each unpaused Update then speeds it up
 * and turns its up axis toward a point 3.5 units above the boss before moving along that axis. It
 * despawns to ItemPool when the boss is gone or on arrival, where a real attack plays a hit effect
 * and calls BeAttack.
 */
using UnityEngine;
using PathologicalGames;

public class FireCrackerFlyAttackProp : PropBase
{
    private SpawnPool itemPool;
    private Transform selfTran;
    private Transform bossTran;
    private bool isFly;
    public float attackBossHp = 40;
    private float speed = 50;
    private float speedAcc = 0.6f;
    private float maxSpeed = 140;
    private Vector3 bossOffset = new Vector3(0, 3.5f, 0);
    private float angleSpeed = 0.1f;
    private bool isRealAttack;
    void Start()
    {
        itemPool = PoolManager.Pools["ItemPool"];
    }
    public void SetFire(float attack,bool isRealAttak)
    {
        // With no current boss, isFly stays false, so the prop never moves.
        if (BossManager.Instance.currentBoss == null)
        {
            return;
        }
        bossTran = BossManager.Instance.currentBoss.transform;
        selfTran = transform;
        attackBossHp = attack;
        isFly = true;
        isRealAttack = isRealAttak;
        angleSpeed = 0.1f;
        speed = 50;
        // A random roll within ±40° sets the starting up axis, so the first moves head off at an
        // angle before homing in.
        transform.rotation = Quaternion.Euler(0, 0, Random.Range(-40f, 40f));
    }
    /// <summary>Picked up on the track, it takes off at the boss.</summary>
    public override void GetItem()
    {
        base.GetItem();
        SetFire(attackBossHp, true);
    }
    void Update()
    {
        if (GameData.Instance.IsPause)
            return;
        if (isFly)
            UpdateFlyToBoss();
    }
    /// <summary>
    /// 飞向boss位置 击中造成伤害 然后消失
    /// </summary>
    void UpdateFlyToBoss()
    {
        // Turn rate and speed grow per frame, not per second. At 0.6 a frame, speed climbs from 50
        // to the 140 cap in 150 frames.
        if (angleSpeed < 100)
        {
            angleSpeed += 0.04f;
        }
        if (speed < maxSpeed)
        {
            speed += speedAcc;
        }
        // The head point is recomputed every frame, so the rocket follows a moving boss.
        Vector3 headPos = bossTran.position + bossOffset;
        Vector3 moveDir = headPos - selfTran.position;
        selfTran.up = Vector3.Lerp(selfTran.up, moveDir, angleSpeed * Time.deltaTime);
        selfTran.Translate(0, speed * Time.deltaTime, 0);
        if (BossManager.Instance.currentBoss == null)
        {
            gameObject.SetActive(false);
            itemPool.Despawn(transform);
            isFly = false;
            return;
        }
        // Coming within 1 unit of the head, or within one step at speed, counts as a hit.
        if (Vector3.Distance(selfTran.position, headPos) < Mathf.Max(1, speed * Time.deltaTime))
        {
            gameObject.SetActive(false);
            itemPool.Despawn(transform);
            if (isRealAttack)
            {
                SceneParticleController.Instance.PlayParticle("FX_guaiwushouji02", transform.position + PlayerController.Instance.GetPlayerDir() * -2, 1.5f);
                if (BossManager.Instance.currentBoss != null)
                {
                    BossManager.Instance.currentBoss.BeAttack(attackBossHp);
                }
            }
            isFly = false;
        }
    }
}
