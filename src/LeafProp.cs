/*
 * Score pickup that can also slide backwards. PlayItemAnimation starts the movement when isMoving
 * is set, and the loop holds still while paused, before the run starts or after death. On pickup
 * it applies the base rewards, shows a cliff or normal score particle, hides, and drops its score
 * through DropItemManager.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 树叶
/// </summary>
public class LeafProp : PropBase {
    public bool isMoving;  //是否运动
    private float speed = 25f;   //运动速度
    private Vector3 runDirect = Vector3.back;  //运动方向

    public override void GetItem() {
        base.GetItem();
        if (GameData.Instance.CurPlayerState == PlayerState.Cliff) {
            PlayerParticleController.Instance.ShowParticle(PlayerParticleType.GetCliffScore, true, 1f);
        }
        else {
            PlayerParticleController.Instance.ShowParticle(PlayerParticleType.GetScore, true, 1f);
        }
        HideObj();

        DropItemManager.Instance.DropScore(addScore, false);
    }

    public override void PlayItemAnimation() {
        base.PlayItemAnimation();
        if (isMoving) {
            StartCoroutine("MovingItem");
        }
    }

    //让道具动起来
    IEnumerator MovingItem() {
        while (gameObject.activeInHierarchy)
        {
            while (GameData.Instance.IsPause || !GameData.Instance.isStartRun || GameData.Instance.IsDead) {
                yield return null;
            }
            transform.Translate(runDirect * speed * Time.deltaTime);
            yield return null;
        }
    }

    public override void Reset() {
        base.Reset();
        if (isMoving) {
            // Clearing isMoving means a pooled leaf stays still next time unless isMoving is set
            // again.
            StopCoroutine("MovingItem");
            isMoving = false;
        }
        if (modelTran != null) {
            modelTran.localEulerAngles = Vector3.zero;
            modelTran.localScale = Vector3.one;
        }
    }
}
