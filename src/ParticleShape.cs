/// <summary>
/// Particle shapes; each has its own material key.
/// </summary>
public enum ParticleShape
{
    Diamond, //Index 0
    Triangle, //Index 1
    X //Index 2
}
