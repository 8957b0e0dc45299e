/// <summary>
/// The game modes; Score saves one high score per mode's number.
/// </summary>
public enum GameMode
{
    Endless,
    Scream,
    Versus,
    Challenge
}
