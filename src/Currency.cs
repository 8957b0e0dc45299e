/// <summary>
/// Which currency a CurrencyShower pays into: Coins or the Shields store.
/// </summary>
public enum Currency
{
    Coins,
    Shield
}
