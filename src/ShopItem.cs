/// <summary>
/// The shop's products; Shop lowercases a name into its product id ("pack...", "shield...").
/// </summary>
public enum ShopItem
{
    PackAnimal1,
    PackAnimal2,
    PackAnime1,
    PackHalloween1,
    PackHero1,
    PackOriental1,
    PackVillain1,
    PackWinter1,
    PackYummy1,
    Shield10,
    Shield100,
    Shield1000
}
