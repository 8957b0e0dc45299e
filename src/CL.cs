/// <summary>
/// One challenge level.
/// </summary>
public class CL
{
    public CL(int length)
    {
        Length = length;
    }

    /// <summary> The level's length in chunks. </summary>
    public int Length { get; }
}
