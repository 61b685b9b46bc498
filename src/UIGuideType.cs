/// <summary>The guides of GameGuideBox, each with its own mask and hand.</summary>
public enum UIGuideType
{
    BackGuide,
    CharaterDetailGuide,
    GameEndingScoreCloseGuide,
    GameEndingScoreNextGuide,
    GamePlayerUILeftGuide,
    GamePlayerUIRightGuide,
    GamePlayerUIShowTextGuide,
    GameRebornGuide,
    LeftRoleGuide,
    LevelInfoGuide,
    MainInterfacePetUpgradeGuide,
    MainInterfaceStartGameGuide,
    MainInterfaceUpgradeGuide,
    ModelBoxGuide,
    NewPlayerGuide,
    PetDetailUpgradeGuide,
}
