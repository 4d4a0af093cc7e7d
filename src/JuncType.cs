/// <summary>
/// Junction kinds; GetSymbol maps these values to materials.
/// </summary>
public enum JuncType
{
    Start, //Index 0
    Primary, //Index 1
    Audio, //Index 2
    AudioTrack, //Index 3
    BGColor, //Index 4
    BGColorVal, //Index 5
    Particles, //Index 6
    ParticleShape //Index 7
}
