// The host's part: the butterfly with its placeholders, the drop labels, the mission panel and
// the scenery.
using PathologicalGames;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Set when the butterfly is built by its Put callback; ExtrasDemo reads it.
    /// </summary>
    public static LittleButterflyProp Butterfly;
    /// <summary>
    /// Holds one placeholder per lane, indexed by lane. ExtrasDemo counts the inactive ones.
    /// </summary>
    public static UnSeeButterflyCoinProp[] Placeholders;

    /// <summary>
    /// Registers pooled prefabs for coins, leaves, effects and drop labels. Places the butterfly
    /// and its three placeholders, then adds a trigger on the player, the HUD's mission and flash
    /// pieces, and the scenery.
    /// </summary>
    static partial void BuildExtras(SpawnPool itemPool, Transform gameUI)
    {
        // Coins and leaves are built through ItemPrefab, so pooled ones get the same item trigger
        // and magnet flag as placed ones.
        itemPool.AddPrefab("CoinProp", () => ItemPrefab<CoinProp>(1, ItemType.Coin).gameObject);
        itemPool.AddPrefab("LeafProp", () => ItemPrefab<LeafProp>(2, ItemType.Score).gameObject);
        AddPrefab(itemPool, "FX_jifen01", typeof(ParticleSystem));
        AddPrefab(itemPool, "DropDisappear", typeof(DropDisappear));
        // The label is made inactive and its text child is assigned before the pool receives the
        // object.
        itemPool.AddPrefab("ShowLabel", () =>
        {
            ShowLabel label = Make<ShowLabel>("ShowLabel", null, false);
            label.coutText = Make<EasyFontTextMesh>("Text", label.transform);
            return label.gameObject;
        });

        // Id 40 at z 705 in the middle lane. The animator child carries the animation control and
        // is the only entry in the render list.
        Put<LittleButterflyProp>(40, ItemType.Prop, new Vector3(0, 0.5f, 705), 0, b =>
        {
            b.animCon = Make<Animator>("Butterfly", b.transform).gameObject.AddComponent<LittleButterflyAnimControl>();
            b.renderList = new[] { b.animCon.gameObject };
            Butterfly = b;
        });
        // Lane x positions, left to right. Index i is both the lane and the Placeholders slot.
        float[] lanes = { -1.7f, 0, 1.7f };
        Placeholders = new UnSeeButterflyCoinProp[3];
        for (int i = 0; i < 3; i++)
        {
            // Copies the loop index so each callback writes its own slot whenever Put invokes it,
            // not the final value of i.
            int lane = i;
            // Spaced 15 apart along z: 730, 745 and 760.
            Put<UnSeeButterflyCoinProp>(41, ItemType.Prop, new Vector3(lanes[i], 0.5f, 730 + 15 * i), 0, p =>
            {
                Make("Model", p.transform);
                Placeholders[lane] = p;
            });
        }

        // A trigger box on the player, 6 wide, 4 high and 20 long along z.
        Trigger<NewPlayerGuideCheck>("NewPlayerGuideCheck", PlayerController.Instance.transform, new Vector3(6, 4, 20));

        // The HUD is looked up under the game UI by the GamePlayerUI box type's name, so it must
        // already exist there.
        Transform hud = gameUI.Find(UIBoxType.GamePlayerUI.ToString());
        MissionState mission = Make<MissionState>("MissionState", hud);
        mission.stateText = Make<EasyFontTextMesh>("Text", mission.transform);
        Make<tk2dSprite>("Flash", hud).gameObject.AddComponent<FlashEffect>();
        Make<EasyFontTextMesh>("Cursor", hud).gameObject.AddComponent<CursorFlash>();

        CloudMove clouds = Make<CloudMove>("Clouds");
        // The clouds are limited to x between -100 and 100. The speed array pairs with the
        // transform array by index: the first cloud gets 20, the second 50.
        clouds.leftLimit = -100;
        clouds.rightLimit = 100;
        clouds.cloudTranArray = new[] { Make("Cloud1", clouds.transform).transform, Make("Cloud2", clouds.transform).transform };
        clouds.moveSpeedArray = new[] { 20f, 50f };

        // Built inactive, then switched on only once its model, duration and path are set.
        PathMove bird = Make<PathMove>("Bird", null, false);
        bird.MoveObj = Make("Model", bird.transform).transform;
        bird.duration = 4;
        iTweenPath path = Make<iTweenPath>("Path", bird.transform);
        // Three path nodes from x -20 to 20 and z 720 to 780, passing through a high point at y
        // 15.
        path.nodes.AddRange(new[] { new Vector3(-20, 10, 720), new Vector3(0, 15, 750), new Vector3(20, 10, 780) });
        bird.ItweenPath = new[] { path };
        bird.gameObject.SetActive(true);

        // Same pattern as the bird: inactive until its particle array is assigned.
        UI3DBackground background = Make<UI3DBackground>("Background", null, false);
        background.particles = new[] { Make<ParticleSystem>("Stars", background.transform) };
        background.gameObject.SetActive(true);
    }
}
