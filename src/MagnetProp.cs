/// <summary>
/// 磁铁（吸取金币）
/// </summary>
public class MagnetProp : PropBase {
    /// <summary>
    /// Skips the base rewards; it starts the player's magnet for magnetTime seconds, then hides.
    /// </summary>
    public override void GetItem() {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.GetMagnet);
        PlayerController.Instance.StartMagnet(GameData.Instance.magnetTime);
        HideObj();
    }
}
