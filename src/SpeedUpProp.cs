/*
 * Speed boost pickup that skips the base rewards and never hides itself. It keeps its trigger
 * collider on because PlayItemAnimation is empty.
 */
using UnityEngine;

/// <summary>
/// 加速
/// </summary>
public class SpeedUpProp : PropBase {

    public override void GetItem() {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.SpeedUp);
        PlayerController.Instance.StartSpeedUp(GameData.Instance.speedUpTime);
    }

    public override void PlayItemAnimation() { }

    public override void Reset() {
        base.Reset();
    }
}
