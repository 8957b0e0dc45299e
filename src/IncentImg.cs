/// <summary>
/// Reward icons an incentive can show; IncentiveImg maps Coin to its sprite.
/// </summary>
public enum IncentImg
{
    Coin
}
