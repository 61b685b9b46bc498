/// <summary>
/// 防护盾
/// </summary>
public class ProtectShieldProp : PropBase {
    public override void GetItem() {
        // No shield while enlarged; the item stays visible and is not taken.
        if (MonoSingletonBase<GameData>.Instance.CurPlayerState == PlayerState.Enlarge) {
            return;
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.GetShield);
        PlayerController.Instance.ShowProtectShield(MonoSingletonBase<GameData>.Instance.protectShieldTime);
        HideObj();
    }
}
