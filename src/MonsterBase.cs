/*
 * Base for track monsters. Init finds the child MonsterAnimatorManager and re-enables the trigger
 * collider and shadow. SetData reads coin, score and power rewards for the item id, and GetItem
 * adds them with a chance of doubling. PlayItemAnimation turns off the trigger collider and starts
 * a run that moves the monster on each unpaused frame. Being hit hides the shadow and plays BeHit,
 * and PlayHitObsAction flings the monster away for about a second before deactivating it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 怪物类
/// </summary>
public class MonsterBase : ObstacleBase {
    [HideInInspector]
    public int addCoin;  //加金币
    [HideInInspector]
    public int addScore;  //加积分
    [HideInInspector]
    public int addPower; //加能量

    public GameObject shadow;
    protected MonsterAnimatorManager monsterAnimator;
    private int coinDouble = 1;
    private int scoreDouble = 1;
    protected Vector3 attackDirect = Vector3.zero;
	protected float attackSpeed = 80f;   //飞行速度
	protected float flytime = 2f;        //飞行时间
    public float moveSpeed = 25f;     //运动速度
    protected Vector3 moveDir = Vector3.back;  //运动方向

    public override void Init() {
        base.Init();
        // Every animation call below goes through this, so Init must run first.
        monsterAnimator = transform.GetComponentInChildren<MonsterAnimatorManager>();
        monsterAnimator.Init();
        if (itemAnimCollider != null) {
            itemAnimCollider.enabled = true;
        }
        if (shadow!=null)
        {
            shadow.SetActive(true);
        }
    }

    public override void SetData(int id) {
        base.SetData(id);
        addCoin = ItemData.Instance.GetAddCoin(id);
        addScore = ItemData.Instance.GetAddScore(id);
        addPower = ItemData.Instance.GetAddPower(id);
    }

    public override void GetItem() {
        base.GetItem();
        //加金币
        if (addCoin > 0) {
            // A roll below coinDoubleRate doubles the gain. For example, a rate of 0.2 with
            // addCoin 5 and CoinMultiple 2 gives 10, or 20 when doubled.
            if (Random.Range(0f, 1f) >= GameData.Instance.coinDoubleRate) {
                coinDouble = 1;
            }
            else {
                coinDouble = 2;
            }
            GameData.Instance.CollectCoin += addCoin * GameData.Instance.CoinMultiple * coinDouble;
        }
        //加积分
        if (addScore > 0) {
            if (Random.Range(0f, 1f) >= GameData.Instance.scoreDoubleRate) {
                scoreDouble = 1;
            }
            else {
                scoreDouble = 2;
            }
            GameData.Instance.ScoreCount += addScore * GameData.Instance.ScoreMultiple * scoreDouble;
        }
        //加能量
        if (addPower > 0) {
            GameData.Instance.CurEnergyNum += addPower;
        }
    }

    public override void PlayItemAnimation() {
        if (itemAnimCollider != null) {
            itemAnimCollider.enabled = false;
        }
        monsterAnimator.Run();
        StartCoroutine("MovingItem");
    }

    public override void BeAttackedAnimation() {
        if (shadow!=null)
        {
            shadow.SetActive(false);
        }
        base.BeAttackedAnimation();
        monsterAnimator.BeHit();
    }

    //沿运动方向移动
    IEnumerator MovingItem() {
        while (gameObject.activeInHierarchy)
        {
            while (GameData.Instance.IsPause || !GameData.Instance.isStartRun || GameData.Instance.IsDead) {
                yield return null;
            }
            // Translate works in local space, so moveDir back moves the monster against its own
            // facing at moveSpeed units per second.
            transform.Translate(moveDir * moveSpeed * Time.deltaTime);
            yield return null;
        }
    }

    //被撞击后飞出
    IEnumerator BeHitMovingItem() {
        // Only pause freezes the flight; death or a stopped run do not.
        flytime = 1;
        // Six times the run speed: a runSpeed of 30 gives 180 units per second. The direction is
        // not normalised and is mostly forward, with a slight lift and some sideways jitter.
        attackSpeed = GameData.Instance.runSpeed * 6;
        attackDirect = Vector3.up * 0.1f + transform.forward + transform.right * Random.Range(-0.05f, 0.05f);
        while (flytime > 0) {
            while (GameData.Instance.IsPause) {
                yield return null;
            }
            flytime -= Time.deltaTime;
            transform.position += attackDirect * attackSpeed * Time.deltaTime;
            yield return null;
        }
        gameObject.SetActive(false);
    }

    protected override void PlayHitObsAction() {
        if (gameObject.activeInHierarchy) {
            StartCoroutine("BeHitMovingItem");
        }     
    }

}
