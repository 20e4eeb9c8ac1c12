/*
 * ScriptableObject asset with the player's stats and XP progress. Asset values outlive scene
 * loads, so ResetValues rebuilds speed, level, stat points, the three elemental damages and XP
 * from private default copies.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/PlayerStats", order = 1)]
public class PlayerStats : ScriptableObject
{
    public MainStat health = new MainStat(6);
    public MainStat speed = new MainStat(6);
    public MainStat currentLevel = new MainStat(1);
    public MainStat statPoint = new MainStat(0);
    public ElementalStat fireDamage = new ElementalStat(1);
    public ElementalStat natureDamage = new ElementalStat(1);
    public ElementalStat waterDamage = new ElementalStat(1);

    /// <summary>
    /// XP required for the next level starts at 200.
    /// </summary>
    public int xpToNextLevel = 200; 
    public int currentXP = 0;

    /// <summary>
    /// Defaults are separate instances, so changes to the public stats never reach them.
    /// </summary>
    private MainStat _defaultSpeed = new MainStat(6);
    private MainStat _defaultLevel = new MainStat(1);
    private MainStat _statPoint = new MainStat(0);

    private ElementalStat _defaultFireDamage = new ElementalStat(1);
    private ElementalStat _defaultNatureDamage = new ElementalStat(1);
    private ElementalStat _defaultWaterDamage = new ElementalStat(1);
    private int _XP = 0;
    private int _xpToNextLevel = 200;

    public void ResetValues()
    {
        // A new instance replaces the old one; any code still holding the old MainStat reference
        // keeps seeing its old value.
        speed = new MainStat(_defaultSpeed.Value);
        currentLevel = new MainStat(_defaultLevel.Value);
        statPoint = new MainStat(_statPoint.Value);

        fireDamage = new ElementalStat(_defaultFireDamage.Value);
        natureDamage = new ElementalStat(_defaultNatureDamage.Value);
        waterDamage = new ElementalStat(_defaultWaterDamage.Value);

        currentXP = _XP;
        xpToNextLevel = _xpToNextLevel;
    }
}
