using UnityEngine;
using UnityEngine.UI;

/// <summary> The icon of an incentive's reward, shown on the Image of its object. </summary>
public class IncentiveImg : MonoBehaviour
{
    [SerializeField] private Sprite SprCoin;

    public void Set(IncentImg img)
    {
        switch (img)
        {
            case IncentImg.Coin:
                GetComponent<Image>().sprite = SprCoin;
                break;
        }
    }
}
