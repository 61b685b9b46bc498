/// <summary>What a track item is: pickups, obstacles and monsters.</summary>
public enum ItemType
{
    Coin,
    Score,
    CommonObstacle,
    JumpObstacle,
    RollObstacle,
    RollAndJump,
    LadderObstacle,
    TruckObstacle,
    CarObstacle,
    MovingCar,
    RollStone,
    WoodCask,
    PortraitStone,
    ShengQiDan,
    HeiChiHei,
    HaMaJing,
    BianFuJing,
    WuGongJing,
    /// <summary>Any other prop: power-ups and springs.</summary>
    Prop,
}
