/*
 * Monster that stays in place with its extra model hidden until triggered. TriggerItemAnimation
 * opens it and shows modelObj 0.3 s later, and only from then does touching it add the firecracker
 * sound and particle on top of the base rewards. When attacked it drops its item and vanishes at
 * once instead of flying off.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections;

/// <summary>
/// 愤怒的小鸡
/// </summary>
public class AngryEggObs : MonsterBase {

    public GameObject modelObj;

    public override void Init() {
        base.Init();
        modelObj.SetActive(false);
        monsterAnimator.Idle();

    }

    /// <summary>
    /// Left empty so the monster neither runs nor moves, and its trigger collider stays enabled.
    /// </summary>
    public override void PlayItemAnimation() {
        
    }

    public override void TriggerItemAnimation() {
        monsterAnimator.Open();
        StartCoroutine("IEShowDangerObj");
        
    }

    IEnumerator IEShowDangerObj() {
        yield return new WaitForSeconds(0.3f);
        AudioManger.Instance.PlaySound(AudioManger.SoundName.AngryEgg);
        modelObj.SetActive(true);
    }

    public override void GetItem() {
        base.GetItem();
        if (!modelObj.activeSelf)
        {
            return;
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.FireCracker);
        SceneParticleController.Instance.PlayParticle("FX_daodan03_hg", transform.position, 1.5f);
    }

    protected override void PlayHitObsAction() {
        gameObject.SetActive(false);
    }

    public override void Reset() {
        base.Reset();
        modelObj.SetActive(false);
    }

    public override void BeAttackedAnimation() {
        DropItem();
        PlayeHitParticle();
        PlayHitObsAction();
    }
}
