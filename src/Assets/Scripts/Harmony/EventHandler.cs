/*
 * Declares a parameterless, void delegate type for event callbacks.
 */
namespace Harmony
{
    public delegate void EventHandler();
}
