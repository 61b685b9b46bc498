/*
 * Ground firecracker. On pickup it hides and recentres itself to local x 0. It then spawns a
 * flying firecracker from the ItemPool at its old position, aimed forwardLen ahead of the
 * recentred spot.
 */
using UnityEngine;
using PathologicalGames;

/// <summary>
/// 地面的鞭炮类（放于普通跳马处）
/// </summary>
public class NormalFireCrackerProp : PropBase {
    private SpawnPool itemPool;
    public float forwardLen; //前方目标
    private bool isChecking;

    public override void Init() {
        base.Init();
        itemPool = PoolManager.Pools["ItemPool"];
        isChecking = true;
    }

    public override void GetItem() {
        base.GetItem();
        isChecking = false;
        HideObj();
        // The world position is saved before recentring so the projectile starts where the prop
        // stood.
        Vector3 pos = transform.position;
        Vector3 localPos = transform.localPosition;
        localPos.x = 0;
        transform.localPosition=localPos;
        AudioManger.Instance.PlaySound(AudioManger.SoundName.LaunchFire);
        Transform crackerTran = itemPool.Spawn("NormalFireCrackerFlyAttackProp");
        crackerTran.position = pos; //初始位置
        NormalFireCrackerFlyAttackProp fireBase = crackerTran.GetComponent<NormalFireCrackerFlyAttackProp>();
        fireBase.SetFire(transform.position + transform.forward * forwardLen);
    }
}
