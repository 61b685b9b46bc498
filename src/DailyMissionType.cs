/// <summary>The daily missions that play counts towards.</summary>
public enum DailyMissionType
{
    KillBoss,
    UpgradePet,
    GetCoin,
}
