/// <summary>
/// Contract for killable objects, with separate ordinary and water deaths.
/// </summary>
public interface IHurtable
{
    bool IsDead { get; }

    void Die();

    void DieByWater(bool frozen);
}
