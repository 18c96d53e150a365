/// <summary>
/// Contract for objects that respond to a click through one callback.
/// </summary>
public interface IClickable
{
    void OnClick();
}
