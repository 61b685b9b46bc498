/*
 * Base for pickups. SetData reads coin, score and power rewards for the item id. GetItem runs the
 * daily mission check and the sound, then adds the rewards; each coin or score gain may be doubled
 * by chance, which also shows a pet particle. PlayItemAnimation turns off the trigger collider and
 * plays the optional animation and particles, and Reset stops them. UseAbsorbAnim pulls the prop
 * toward a target with SmoothDamp and calls GetItem on arrival or timeout.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

/// <summary>
/// 功能道具类
/// </summary>
public class PropBase : ItemBase {

    public Animation propAnim;
    public ParticleSystem propPS;
    public Transform modelTran;
    [HideInInspector]
    public int addCoin;  //加金币
    [HideInInspector]
    public int addScore;  //加积分
    [HideInInspector]
    public int addPower; //加能量
    public bool isCanBeAbsorb=true;//是否能被磁铁吸

    private float magnetTime;//吸附有效时间
    private float magnetCountTime; //计时
    private float maxMagnetMoveTime;//最大移动时间，移动越快此时间越短
    private int coinDouble=1;//双倍金币
    private int scoreDouble=1; //双倍积分
    private Vector3 velocity = Vector3.zero;//位移 

    public override void SetData(int id) {
        base.SetData(id);
        addCoin = ItemData.Instance.GetAddCoin(id);
        addScore = ItemData.Instance.GetAddScore(id);
        addPower = ItemData.Instance.GetAddPower(id);
    }

    public override void Init() {
        // Clears the absorb flag so a pooled prop can be pulled again, and re-enables the trigger
        // collider that PlayItemAnimation turned off.
        isUseAbsorbing = false;
        if (itemAnimCollider != null)
        { itemAnimCollider.enabled = true; }
    }

    public override void GetItem() {
        ItemHelpManager.Instance.DailyMissionCheck(itemType); //每日任务判断
        ItemHelpManager.Instance.PlaySound(id);
        //加金币
        if (addCoin > 0) {
            // A roll below coinDoubleRate doubles the gain: addCoin 1 with CoinMultiple 3 gives 3,
            // or 6 when doubled.
            if (Random.Range(0f, 1f) >= GameData.Instance.coinDoubleRate) {
                coinDouble = 1;
            }
            else {
                coinDouble = 2;
                PlayerController.Instance.ShowPetParticle(); //金币双倍宠物动画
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
                PlayerController.Instance.ShowPetParticle(); //积分双倍宠物动画
            }
            GameData.Instance.ScoreCount += addScore * GameData.Instance.ScoreMultiple * scoreDouble;
        }
        //加能量
        if (addPower > 0) {
            GameData.Instance.CurEnergyNum += addPower;
        }
    }

    public override void TriggerItemAnimation() { }

    public override void PlayItemAnimation() {
        if (itemAnimCollider != null) {
            itemAnimCollider.enabled = false;
        }
        if (propAnim != null) {
            propAnim.Play();
        }
        if (propPS != null) {
            propPS.Play();
        }
    }

    public override void Reset() {
        isUseAbsorbing = false;
        if (propAnim != null) {
            propAnim.Stop();
        }
        if (propPS != null) {
            propPS.Stop();
        }
    }

    /// <summary>
    /// 被吸附
    /// </summary>
    public override void UseAbsorbAnim(Transform target, float absorbSpeed = 1f) {
        // Props with isCanBeAbsorb off ignore magnets entirely.
        if (!isCanBeAbsorb) {
            return;
        }
        // Unity cannot start a coroutine on an inactive object, so hidden props are skipped.
        if (gameObject.activeInHierarchy) {
            StartCoroutine(UseAbsorb(target, absorbSpeed));
        }
    }

    IEnumerator UseAbsorb(Transform target,float absorbSpeed=1f) {
        bool isLoop = true;
        isUseAbsorbing = true;
        // The smoothing time shrinks as run speed grows: maxRunSpeed 60, runSpeed 30 and
        // absorbSpeed 1 give 1 s.
        magnetTime = GameData.Instance.maxRunSpeed / (GameData.Instance.runSpeed*2f)*absorbSpeed;
        magnetCountTime = 0;
        // Timeout for the pull: a runSpeed of 20 allows 0.5 s before the prop is collected anyway.
        maxMagnetMoveTime = 10f / GameData.Instance.runSpeed;
        Vector3 endpos=Vector3.zero ;
        while (isLoop) {
            if (GameData.Instance.CurPlayerState == PlayerState.Cliff) { //贴地移动时不减速
                endpos = target.position + target.up;
                // On a cliff the timeout is set to 0.8 s on every frame.
                maxMagnetMoveTime = 0.8f;
            }
            else {
                endpos = target.position + target.up*0.5f + target.forward * 2;
            }
            transform.position = Vector3.SmoothDamp(transform.position, endpos, ref velocity, magnetTime);
            // Drops 0.05 per frame until it is at or below 0.1, so the smoothing time never
            // reaches zero.
            if (magnetTime > 0.1f)  //防止速度为0
            {
                magnetTime -= 0.05f;
            }
            magnetCountTime += Time.smoothDeltaTime;
            // The prop is collected within 0.3 units (squared distance 0.09) or after the timeout.
            // GetItem is virtual, so the subclass's pickup runs.
            if ((transform.position-endpos).sqrMagnitude<0.09f || magnetCountTime > maxMagnetMoveTime) {
                isLoop = false;
                GetItem();
            }
            yield return null;
        }
    }

    protected virtual void HideObj() {
        gameObject.SetActive(false);
    }
    public virtual void BeAttackedAnimation(){}
}
