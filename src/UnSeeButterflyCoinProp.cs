/*
 * Invisible placeholder tied to LittleButterflyProp. Init registers it in the butterfly's
 * unSeeCoinList, or deactivates it when there is no butterfly. When the butterfly comes within 3
 * units, it spawns the chosen pooled prop, which flies in 0.4 s from 2 units above the butterfly
 * to this spot. The placeholder then deactivates.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class UnSeeButterflyCoinProp : PropBase {
    public enum PropType { CoinProp, CoinBagProp, GoldBrickProp, LeafProp, FruitProp, FlowerProp, MagnetProp, ProtectShieldProp, }
    public PropType propType;
    public bool isEndPath; //判断是否隐藏路径的尽头
    private bool isChanged;
    private Transform selfTran;
    private SpawnPool itemPool;

    public override void Init() {
        base.Init();
        if (LittleButterflyProp.Instance == null) {
            gameObject.SetActive(false);
            return;
        }
        LittleButterflyProp.Instance.unSeeCoinList.Add(this);
        selfTran = transform;
        isChanged = false;
        // Children stay hidden so the placeholder shows nothing.
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        itemPool = PoolManager.Pools["ItemPool"];

    }

    void Update() {
        if (!isChanged && LittleButterflyProp.Instance != null && Vector3.Distance(LittleButterflyProp.Instance.transform.position, selfTran.position) < 3) {
            isChanged = true;
            Transform propTran = itemPool.Spawn(propType.ToString());
            propTran.position = selfTran.position;
            propTran.parent = transform.parent;
            // Adds the new prop to the section's item list alongside its other items.
            belongSection.itemList.Add(propTran);

            PropBase prop = propTran.GetComponent<PropBase>();
            prop.Init();
            // SetData uses the spawned prefab's own id to load its rewards.
            prop.SetData(prop.id);

            propTran.DOMove(LittleButterflyProp.Instance.transform.position + new Vector3(0, 2, 0), 0.4f).From().SetEase(Ease.OutBounce).OnComplete(Complete);
            gameObject.SetActive(false);
        }
    }

    private void Complete() {
        SceneParticleController.Instance.PlayParticle("FX_jifen01", transform.position, 1f);
    }
}
