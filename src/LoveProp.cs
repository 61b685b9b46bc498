/// <summary>
/// 爱心
/// </summary>
public class LoveProp : PropBase {
    /// <summary>
    /// Skips the base rewards and mission check. It heals 50 HP, shows a 3 s particle, then hides.
    /// </summary>
    public override void GetItem() {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.GetLove);
        GameData.Instance.AddPlayerHP(50);
        PlayerParticleController.Instance.ShowParticle(PlayerParticleType.AddHp2, true, 3f);
        HideObj();
    }
}
