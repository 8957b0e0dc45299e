/// <summary>
/// The promotions; each value is a bit index of Promo's saved set, so every one stays below 512.
/// </summary>
public enum PromoItem
{
    Facebook,
    Twitter,
    Instagram,
    YouTube,
    Review
}
