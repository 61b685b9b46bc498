/*
 * Trampoline that sends the player along an arc to targetPosition in the given lane, shaped by
 * curveValue and useTime. While the player is enlarged or isMustKill is set, it is destroyed
 * instead, with a particle 4 units ahead.
 */
using UnityEngine;
/// <summary>
/// 蹦床
/// </summary>
public class SpringBedProp : PropBase {
    public Transform targetPosition; //目标坐标
    public bool isSpringVeryShort;
    public float curveValue=0.1f;  //弧度值
    public float useTime=1;    //使用时间
    public LaneType laneType=LaneType.Center;
    public bool isSpringForward=true;

    public override void Init() {
        base.Init();
        // Resets the bed to its idle clip; the change clip plays on launch.
        propAnim.Play("idle");
    }
    public override void GetItem() {
        if (GameData.Instance.CurPlayerState==PlayerState.Enlarge||GameData.Instance.isMustKill) {
            MustKillEffect(GameData.Instance.selectedModelType);
            return;
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.HighJump);  
        propAnim.Play("change");
        PlayerController.Instance.GoToTarget(laneType,targetPosition.position,curveValue,useTime, isSpringForward,isSpringVeryShort);
    }
    public override void MustKillEffect(int modelType) {
        SceneParticleController.Instance.PlayParticle("FX_guaiwushouji02", transform.position +transform.forward*4, 1f);
        gameObject.SetActive(false);
    }
}
