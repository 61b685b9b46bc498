/// <summary>The kind of road a track section is made of.</summary>
public enum RoadType
{
    StraightRoad,
    SingleLaneRoad,
    LeftRightTurnRoad,
    SingleTurnRoad,
    BridgeRoad,
    ClimbUpRoad,
    Cliff,
    SkyRoad,
    SpaceRoad,
}
