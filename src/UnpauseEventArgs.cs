/// <summary>
/// An event data class that carries no fields or properties.
/// </summary>
public class UnpauseEventArgs
{
}
