using System.Collections;
using UnityEngine;

/// <summary>
/// A shower of coins or shields: adds its amount to the currency its prefab names, then goes after
/// Duration seconds.
/// </summary>
public class CurrencyShower : MonoBehaviour
{
    [SerializeField] private Currency Curr;
    [SerializeField] private float Duration = 2f;

    /// <summary> iconRep is how much one falling icon stands for; only the drawing uses it. </summary>
    public void Play(int amount, int iconRep, bool useMult)
    {
        int total = useMult ? amount * Coins.Mult : amount;
        switch (Curr)
        {
            case Currency.Coins:
                Coins.Add(total);
                break;
            case Currency.Shield:
                Shields.Add(total);
                break;
        }
        StartCoroutine(DestroyAfter());
    }

    private IEnumerator DestroyAfter()
    {
        yield return new WaitForSeconds(Duration);
        Destroy(gameObject);
    }
}
