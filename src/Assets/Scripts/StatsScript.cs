/*
 * Stat holds a mutable float value and a name that is set only through its property after
 * construction; MainStat and ElementalStat add nothing but constructors and differ only in type.
 */
using UnityEngine;
public class Stat
{
    private float statValue;
    private string name;

    public Stat(float value)
    {
        statValue = value;
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public float Value
    {
        get { return statValue; }
        set { statValue = value; }
    }
}

public class MainStat : Stat
{
    public MainStat(float value) : base(value) { }
}

public class ElementalStat : Stat
{
    public ElementalStat(float value) : base(value) { }
}
