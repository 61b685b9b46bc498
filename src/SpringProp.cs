/// <summary>
/// 弹簧
/// </summary>
public class SpringProp : PropBase {
    public override void Init() {
        base.Init();
        // Restores the idle clip for a pooled spring.
        propAnim.Play("idle");
    }
    /// <summary>
    /// When the player is enlarged or in must-kill mode, the spring is smashed instead of used.
    /// Otherwise it plays its launch clip and starts a spring jump from its own position.
    /// </summary>
    public override void GetItem() {
        if (GameData.Instance.CurPlayerState==PlayerState.Enlarge||GameData.Instance.isMustKill) {
            MustKillEffect(GameData.Instance.selectedModelType);
            return;
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.HighJump);
        propAnim.Play("change");
        PlayerController.Instance.StartSpringJump(transform.position);
    }
    public override void MustKillEffect(int modelType) {
        // The particle plays 4 units ahead along the spring's forward axis, then the spring is
        // deactivated.
        SceneParticleController.Instance.PlayParticle("FX_guaiwushouji02", transform.position + transform.forward*4, 1f);
        gameObject.SetActive(false);
    }

    public override void PlayItemAnimation() {
        base.PlayItemAnimation();
        if (propPS != null) {
            propPS.Play();
        }
    }

    public override void Reset() {
        base.Reset();
        if (propPS != null) {
            propPS.Stop();
        }
    }
}
