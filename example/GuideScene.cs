// The host's part: the guide box and the story dialog box of each scene, and the game's reborn box.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Each guide's mask, its button and where that button sits on the screen.</summary>
    static readonly (string mask, string button, float x, float y)[] GuideButtons =
    {
        ("LevelInfoGuideGO", "goLevelInfoGuideBtn", 160, -190),
        ("MainInterfaceUpgradeGuideGO", "goMainInterfaceUpgradeGuideBtn", 120, -160),
        ("MainInterfaceStartGameGuideGO", "goMainInterfaceStartGameGuideBtn", 300, -200),
        ("CharaterDetailGuideGO", "goCharaterDetailGuideBtn", 200, -170),
        ("GameRebornGuideGO", "goGameRebornGuideBtn", 0, -100),
        ("GameEndingScoreNextGuideGO", "goGameEndingScoreNextGuideBtn", 150, -200),
        ("GameEndingScoreCloseGuideGO", "goGameEndingScoreCloseGuideBtn", 260, 180),
        ("GamePlayerUIAttackGuideGO", "goGamePlayerUIAttackGuideBtn", -330, -200),
        ("GamePlayerUIJumpGuideGO", "goGamePlayerUIJumpGuideBtn", 330, -200),
        ("LeftRoleGuideGO", "goLeftRoleGuideBtn", -300, 0),
        ("GamePlayerUIShowTextGuideGO", "goUIShowTextBtn", -200, 150),
        ("ModelBoxGuideGO", "ModelBoxGuideBtn", 320, -210),
        ("BackGuideGO", "BackGuideBtn", -350, 210),
        ("MainInterfacePetUpgradeGuideGO", "MainInterfacePetUpgradeGuideBtn", 200, -60),
        ("PetDetailUpgradeGuideGO", "PetDetailUpgradeGuideBtn", 220, -180),
    };

    /// <summary>
    /// The menu UI gets its own guide and dialog boxes. The game UI gets a separate set plus the
    /// reborn box.
    /// </summary>
    static partial void BuildMenuGuides(Transform ui)
    {
        BuildGuideBoxes(ui);
    }

    static partial void BuildGameGuides(Transform gameUI)
    {
        BuildGuideBoxes(gameUI);
        Make<RebornBox>(UIBoxType.GameRebornBox.ToString(), gameUI, false);
    }

    /// <summary>GameGuideBox: the masks with their buttons, the hand, the bubble and the in-game prompts; and DialogBox.</summary>
    static void BuildGuideBoxes(Transform ui)
    {
        // The guide box is built inactive; all its guide objects are children of it.
        GameGuideBox box = Make<GameGuideBox>(UIBoxType.GameGuideBox.ToString(), ui, false);
        // Each entry makes a mask and, inside it, a button at the given position. Both are then
        // stored by reflection into the GameGuideBox fields with the same names. A name with no
        // matching field makes GetField return null, and the SetValue call then throws.
        foreach (var g in GuideButtons)
        {
            GameObject mask = Make(g.mask, box.transform, false);
            GameObject button = Make(g.button, mask.transform);
            button.transform.localPosition = new Vector3(g.x, g.y, 0);
            typeof(GameGuideBox).GetField(g.mask).SetValue(box, mask);
            typeof(GameGuideBox).GetField(g.button).SetValue(box, button);
        }
        // Only these two guide buttons carry an upgrade type sprite and an upgrade count text.
        foreach (GameObject button in new[] { box.goCharaterDetailGuideBtn, box.PetDetailUpgradeGuideBtn })
        {
            Make<tk2dSprite>("UpgradeType", button.transform);
            Make<EasyFontTextMesh>("UpgradeCount", button.transform);
        }
        // Only the attack and jump guide buttons are given box colliders.
        box.goGamePlayerUIAttackGuideBtn.AddComponent<BoxCollider>();
        box.goGamePlayerUIJumpGuideBtn.AddComponent<BoxCollider>();
        Make<tk2dSprite>("Icon", box.goGameRebornGuideBtn.transform);
        Make<EasyFontTextMesh>("Label", box.goGameRebornGuideBtn.transform);

        // The hand and bubble are built hidden. The bubble holds a portrait and the tip text.
        box.HandGO = Make("HandGO", box.transform, false);
        box.BubbleTran = Make("BubbleTran", box.transform, false).transform;
        Make<tk2dSprite>("Portrait", box.BubbleTran);
        box.TipText = Make<EasyFontTextMesh>("TipText", box.BubbleTran);
        NewPlayerGuide prompts = Make<NewPlayerGuide>("NewPlayerGuideGO", box.transform, false);
        box.NewPlayerGuideGO = prompts.gameObject;
        // Five slots indexed by GameGuideType's value from Jump through Right, so that range must
        // fit indices 0 to 4.
        prompts.guideArr = new GameObject[5];
        for (GameGuideType t = GameGuideType.Jump; t <= GameGuideType.Right; t++) prompts.guideArr[(int)t] = Make(t.ToString(), prompts.transform, false);
        // Fill is applied once every field of the guide box has been assigned.
        Fill(box);

        // The dialog box is built beside the guide box under the same UI root and filled the same
        // way.
        Fill(Make<DialogBox>(UIBoxType.DialogBox.ToString(), ui, false));
    }
}
