/*
 * Invisible placeholder that waits for the dead big boss. Once the boss lies within 8 units, the
 * chosen pooled prop is spawned at once and drops in from 16 units above with a bounce over 1 s,
 * and a particle plays at the end. The placeholder then deactivates, as it also does while no dead
 * boss exists.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class UnSeeProp : PropBase {
    private SpawnPool itemPool;
    public enum PropType { CoinProp, CoinBagProp, GoldBrickProp, LeafProp, FruitProp, FlowerProp, MagnetProp, ProtectShieldProp, }
    public PropType propType;
    private bool isChanged;
    private Transform selfTran;
    private Transform bossTran;
    public override void Init() {
        base.Init();
        itemPool = PoolManager.Pools["ItemPool"];
        selfTran = transform;
        isChanged = false;
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    void Update() {
        if (BossManager.Instance.deadBigBoss == null) {
            gameObject.SetActive(false);
            return;
        }
        if (!isChanged && Vector3.Distance(BossManager.Instance.deadBigBoss.transform.position, selfTran.position) < 8) {
            isChanged = true;
            Transform propTran = itemPool.Spawn(propType.ToString());
            propTran.parent = selfTran.parent;
            propTran.position = selfTran.position;
            belongSection.itemList.Add(propTran);
            PropBase prop = propTran.GetComponent<PropBase>();
            prop.Init();
            prop.SetData(prop.id);
            // From() makes the tween start at the raised offset and end at the placeholder's spot.
            propTran.DOMove(selfTran.position + new Vector3(0, 16, 0), 1f).From().SetEase(Ease.OutBounce).OnComplete(Complete);

            gameObject.SetActive(false);

        }
    }

    private void Complete() {

        SceneParticleController.Instance.PlayParticle("FX_jifen01", transform.position, 1f);
    }
}
