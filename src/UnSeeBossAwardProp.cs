/*
 * Invisible placeholder that waits for the current boss. Once the boss comes within 8 units and
 * lies ahead of its forward axis, it spawns the chosen pooled prop after a random 0 to 0.6 s
 * delay. The prop drops in from 10 units above with a bounce and joins its section's item list,
 * and a particle plays where it lands. The placeholder then deactivates, and it also deactivates
 * whenever no boss exists.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class UnSeeBossAwardProp : PropBase {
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
        if (BossManager.Instance.currentBoss == null) {
            gameObject.SetActive(false);
            return;
        }
        if (!isChanged && Vector3.Distance(BossManager.Instance.currentBoss.transform.position, selfTran.position) < 8) {
           
            Vector3 dir = BossManager.Instance.currentBoss.transform.position - selfTran.position;
            
            // A negative dot product means the boss is behind, so the check repeats next frame.
            if (Vector3.Dot(selfTran.forward,dir.normalized)<0)
            {
                return;
            }

            isChanged = true;
            Invoke("CreateProp", Random.Range(0f, 0.6f));

        }
    }

    private void CreateProp() {
        // The enum name is used as the pool prefab name.
        Transform propTran = itemPool.Spawn(propType.ToString());
        propTran.parent = selfTran.parent;
        propTran.position = selfTran.position;
        belongSection.itemList.Add(propTran);

        PropBase prop = propTran.GetComponent<PropBase>();
        prop.Init();
        prop.SetData(prop.id);

        propTran.DOMove(selfTran.position + new Vector3(0, 10, 0), 1f).From().SetEase(Ease.OutBounce).OnComplete(Complete);
        gameObject.SetActive(false);
    }

    private void Complete() {
        SceneParticleController.Instance.PlayParticle("FX_jifen01", transform.position, 1f);
    }
}
