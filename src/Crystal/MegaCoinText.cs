/*
 * Shows a bonus label of "+" followed by five times the current coin multiplier.
 */
using UnityEngine;

namespace Crystal
{
    public class MegaCoinText : Text3d
    {
        private void Awake()
        {
            Set("+" + 5 * Coins.Mult);
        }
    }
}
