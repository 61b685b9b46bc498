/// <summary>
/// 防护盾
/// </summary>
public class ProtectShieldProp : PropBase {
    public override void GetItem() {
        // While the player is enlarged the pickup is ignored and the shield stays active.
        // Otherwise it grants a shield for protectShieldTime seconds.
        if (GameData.Instance.CurPlayerState == PlayerState.Enlarge) {
            return;
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.GetShield);
        PlayerController.Instance.ShowProtectShield(GameData.Instance.protectShieldTime);
        HideObj();
    }
}
