/*
 * Delegate signature through which TouchEffect raises its TouchAction event.
 */
namespace TouchTracking
{
    public delegate void TouchActionEventHandler(object sender, TouchActionEventArgs args);
}
