/// <summary>
/// Contract for objects that jump when given a force value.
/// </summary>
public interface IJump
{
    void Jump(float force);

}
