/// <summary>
/// Carries no data; an Offerwall event passes it only as a signal.
/// </summary>
public class OfferwallEventArgs
{
}
