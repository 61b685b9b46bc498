/*
 * Base behaviour for a boss. Init registers it as BossManager's currentBoss in the Waiting state.
 * FixedUpdate switches it to Following once the player is within keepDistance, then eases it
 * toward a point keepDistance ahead of the player's center. BeAttack lowers hp, or adds score when
 * GameData.isTiaoZhanModel is set. At zero hp it clears currentBoss, parks itself in deadBigBoss
 * and runs IEDelayDead, which hides the model, lets the boss drift ahead and finally calls
 * GameController.Win. Pause events freeze the animator.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using System;

public class BossBase : ItemBase
{
    public BossType bossType;
    public BossAnimation bossAnimation;
    public State bossState;
    protected SpawnPool itemPool;
    /// <summary>
    /// The gap held ahead of the player. It is reset to initKeepDistance, widened by hitDistance
    /// for a moment after a hit, and grown during the death sequence.
    /// </summary>
    protected float keepDistance;
    public float maxHp = 100;
    public float curHp = 100;
    public float initKeepDistance = 80;
    protected float hitDistance = 10;
    public ProgressBarNoMask hpProgress;
    private Transform playerTran;
    private Transform selfTran;
    //参数
    private float followPlayerSpeed = 5;
    /// <summary>
    /// Lerp factor per second used while PlayerController.isBossModelSpeedUp is set, so the boss
    /// closes on its target ten times slower than at followPlayerSpeed.
    /// </summary>
    private float speedupModelSpeed = 0.5f;
    protected Vector3 moveDir = Vector3.forward;
    protected Vector3 laneOffset = Vector3.zero;
    /// <summary>
    /// boss类型
    /// </summary>
    public enum BossType
    {
        Alligator,
        Scorpion,
        Snake
    }
    /// <summary>
    /// Boss的状态
    /// </summary>
    public enum State
    {
        Waiting,//跳出来吸引用户视线状态
        Following,//跟随
        Dead,
    }

    public override void Init()
    {
        itemPool = PoolManager.Pools["ItemPool"];
        playerTran = PlayerController.Instance.transform;
        selfTran = transform;
        curHp = maxHp;
        keepDistance = initKeepDistance;
        bossState = State.Waiting;
        BossManager.Instance.currentBoss = this;
        bossAnimation = GetComponentInChildren<BossAnimation>();
        SetHP();
        // Children are re-enabled here because IEDelayDead hides them all on death.
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActive(true);
        }

        if (GameData.Instance.isTiaoZhanModel)
        {
            hpProgress.gameObject.SetActive(false);
        }
        // Removed before adding, so a boss initialised again holds it once; it is removed again at
        // the end of IEDelayDead.
        GameData.Instance.GameStateChangeEvent -= OnPauseEvent;
        GameData.Instance.GameStateChangeEvent += OnPauseEvent;
    }
    public override void GetItem()
    {
    }
    public override void TriggerItemAnimation()
    {
    }
    public override void PlayItemAnimation()
    {
    }
    public override void Reset()
    {
    }
    public override void SetData(int id)
    {
        base.SetData(id);
    }
    void FixedUpdate()
    {
        if (GameData.Instance.IsPause)
            return;
        switch (bossState)
        {
            case State.Waiting:
                UpdateWaiting();
                break;
            case State.Following:
                UpdateFollowing();
                break;
        }
    }
    protected virtual void StartFollow()
    {
        // In this base version the direction is read once, when following starts, and kept
        // afterwards.
        moveDir = PlayerController.Instance.GetPlayerDir().normalized;
    }
    private void UpdateWaiting()
    {
        float dist = Vector3.Distance(selfTran.position, playerTran.position);
        if (dist <= keepDistance)
        {
            bossState = State.Following;
            StartFollow();
        }
    }
    private void UpdateFollowing()
    {
        // With keepDistance 80 and moveDir forward, the target is 80 units ahead of the player's
        // center, at the boss's own height, shifted by laneOffset.
        Vector3 tempTarget = PlayerTurnController.Instance.GetPlayerCenterPos() + moveDir * keepDistance;
        tempTarget.y = selfTran.position.y;
        tempTarget += laneOffset;
        float moveSpeed = 5f;
        if (PlayerController.Instance.isBossModelSpeedUp)
        {
            moveSpeed = speedupModelSpeed;
        }
        else
        {
            moveSpeed = followPlayerSpeed;
        }
        // Each fixed step covers moveSpeed × deltaTime of the remaining gap. At 5 with a 0.02 s
        // step, that is a tenth of the gap.
        selfTran.position = Vector3.Lerp(selfTran.position, tempTarget, moveSpeed * Time.deltaTime);
    }
    protected IEnumerator IEDelayDead()
    {
        // Bullet fire is stopped at once, before the 0.3 s delay.
        if (BossModelBulletManager.Instance.isFiring)
        {
            BossModelBulletManager.Instance.StopFire();
        }
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        SceneParticleController.Instance.PlayParticle("FX_siwang01_hg", transform.position + PlayerController.Instance.GetPlayerDir() * -2, 1.5f);
        DropItemManager.Instance.ShowKillBoss(bossType);
        // Fifteen rounds of 0.96 s each add 6 to keepDistance, 90 in total, so a following boss
        // drifts away ahead. Pauses stall the loop without counting toward the rounds.
        for (int i = 0; i < 15; i++)
        {
            while (GameData.Instance.IsPause)
            {
                yield return null;
            }
            keepDistance += 6;
            yield return new WaitForSeconds(0.96f);
        }
        // The boss is released, the kill counted and the run won only after the whole sequence
        // finishes.
        Debug.Log("Win Game");
        BossManager.Instance.deadBigBoss = null;
        BossManager.Instance.IsAttackingBoss = false;
        GameData.Instance.GameStateChangeEvent -= OnPauseEvent;
        GameData.Instance.KillBossCount++;
        GameController.Instance.Win();
    }

    public virtual void Attack(BossAttackPoint bossAttackPoint)
    {

    }
    public virtual void BeAttack(float attackHP)
    {
        // Hits are ignored once BossManager has no current boss, which is the case straight after
        // a kill below.
        if (BossManager.Instance.currentBoss == null)
        {
            return;
        }
        if (GameData.Instance.isTiaoZhanModel)
        {
            GameData.Instance.ScoreCount += BossAddScore.Instance.GetHitBoss();
        }
        if (!GameData.Instance.isTiaoZhanModel)
        {
            curHp -= attackHP;
            curHp = curHp < 0 ? 0 : curHp;
            SetHP();
        }
        // In challenge mode curHp is never lowered, so this branch is reached there only if hp was
        // already zero.
        if (curHp <= 0)
        {
            bossAnimation.HitAction();
            // currentBoss is cleared before the coroutine starts, so later hits, attack points and
            // firecrackers see no boss.
            BossManager.Instance.currentBoss = null;
            BossManager.Instance.deadBigBoss = this;
            StartCoroutine(IEDelayDead());
            CreateSectionManage.Instance.CreatePropSectionInBossModel();
            PlayerController.Instance.StartMagnet(20);
            //任务：杀死Boss
            DailyMissionCheckManager.Instance.Check(DailyMissionType.KillBoss, 1);
        }
        else
        {
            DropItemManager.Instance.BossExplodeCoin(transform, 0.3f);
            // Each surviving hit drops coins and pushes the boss back for 0.5 s through
            // IEBeHitSlow.
            StartCoroutine("IEBeHitSlow");
           
                bossAnimation.HitAction();
               
        }
    }

    protected virtual IEnumerator IEBeHitSlow()
    {
        // With the defaults keepDistance is 90 (80 + 10) for half a second. Overlapping hits each
        // run their own timer, and the first timer to finish restores 80.
        keepDistance = initKeepDistance + hitDistance;
        yield return new WaitForSeconds(0.5f);
        keepDistance = initKeepDistance;
    }
    protected void SetHP()
    {
        hpProgress.SetProgress(curHp / maxHp);
        if (curHp <= 0)
        {
            hpProgress.gameObject.SetActive(false);
        }
        else
        {
            hpProgress.gameObject.SetActive(true);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // The collider's parent is expected to hold the ItemBase. Touching a BossAttackPoint this
        // way calls GetItem, which leads to Attack on the current boss.
        if (other.tag.CompareTo("BossItem") == 0)
        {
            other.transform.parent.GetComponent<ItemBase>().GetItem();
        }
    }

    void OnPauseEvent(bool ispause, bool isgameend)
    {
        if (ispause)
        {
            // Speed 0 freezes the animation in place, and 1 resumes it.
            bossAnimation.animator.speed = 0;
        }
        else {
            bossAnimation.animator.speed = 1;
        }
       
    }
}
