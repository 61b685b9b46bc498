/*
 * Pickup that plays a sound, enlarges the player for superPowerTime seconds and hides.
 */
using UnityEngine;

/// <summary>
/// 吃后变大
/// </summary>
public class SuperPowerProp : PropBase {
    public override void GetItem() {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.GetAircraft);
        PlayerController.Instance.StartEnlarge(GameData.Instance.superPowerTime);
        HideObj();
    }
}
