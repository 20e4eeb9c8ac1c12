/*
 * Turns elemental damage and resistance into rounded damage dealt.
 */
using UnityEngine;

public static class ElementalDamageCalculate
{
    
    //Hasar = ElementalHasar / (1 + 5 * (Direnç / (ElementalHasar / 2))
    public static int CalculateDamageGiven(float elementalDamage, float resist)
    {
        // Example: damage 10 with resist 1 gives 10 / (1 + 5 * 0.2) = 5.
        return Mathf.RoundToInt(elementalDamage / (1 + 5 * (resist / (elementalDamage / 2))));
    }
}
