/*
 * State and transition IDs; each enum's zero-valued first member is the null entry.
 */
namespace fsm
{
    public enum StateID
    {
        NullStateID,
        Idle
    }

    public enum Transition
    {
        NullTransition,
        OnIdle
    }
}
