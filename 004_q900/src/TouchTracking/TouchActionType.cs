/*
 * The seven kinds of touch action carried in TouchActionEventArgs.Type.
 */
namespace TouchTracking
{
    public enum TouchActionType
    {
        Pressed,
        Moved,
        Released,
        Cancelled,
        Entered,
        Exited,
        Outside
    }
}
