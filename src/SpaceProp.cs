/*
 * Pickup that plays a sound, calls SpaceGameController.EnterSpace and hides, without the base
 * rewards.
 */
using UnityEngine;

/// <summary>
/// 飞碟
/// </summary>
public class SpaceProp : PropBase {
    public override void GetItem() {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.GetAircraft);
        SpaceGameController.Instance.EnterSpace();
        HideObj();
    }
}
