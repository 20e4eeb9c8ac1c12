/// <summary>
/// Implemented by whatever can receive damage; TakeDamage gets the amount as a float.
/// </summary>
public interface IDamageable
{
    void TakeDamage(float damageAmount);
}
