/// <summary>Particle effects played on the player.</summary>
public enum PlayerParticleType
{
    GetScore,
    GetCliffScore,
    AddHp2,
    HuLuFly,
}
