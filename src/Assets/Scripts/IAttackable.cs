/// <summary>
/// Lets a component deal damage to any IDamageable target it is given.
/// </summary>
public interface IAttackable
{
    void Attack(IDamageable target);
}
