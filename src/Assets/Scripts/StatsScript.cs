using UnityEngine;
public class Stat
{
    private float statValue;
    private string name;

    public Stat(float Stat)
    {
        statValue = Stat;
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
    public MainStat(float Stat) : base(Stat) { }
}

public class ElementalStat : Stat
{
    public ElementalStat(float Stat) : base(Stat) { }
}
