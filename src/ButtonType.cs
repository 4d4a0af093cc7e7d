/// <summary>
/// Menu button kinds; the comments give each value's integer.
/// </summary>
public enum ButtonType
{
    Title, //Index 0
    Play, //Index 1
    Credits, //Index 2
    Quit //Index 3

}
