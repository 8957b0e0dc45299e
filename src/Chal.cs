/// <summary>
/// The kind of a challenge event.
/// </summary>
public enum Chal
{
    Start,
    End
}
