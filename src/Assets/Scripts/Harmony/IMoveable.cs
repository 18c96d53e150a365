/// <summary>
/// Contract for movers: walking, ladder and elevator travel at a given vertical speed, stopping,
/// slowing and gravity changes.
/// </summary>
public interface IMoveable
{
    void Stop();
    void MoveForward();
    void MoveUpLadder(float verticalSpeed);
    void MoveDownLadder(float verticalSpeed);
    void MoveUpElevator(float verticalSpeed);
    void MoveDownElevator(float verticalSpeed);
    void StopObjectVerticalMovement();
    void SlowDown(float value);
    void SetGravity(float value);
    void MoveForwardWithSetSpeed(float horizontalSpeed);
}
