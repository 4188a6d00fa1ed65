using Xamarin.Forms;

namespace TouchTracking
{
    /// <summary>
    /// Xamarin.Forms routing for a touch effect.
    /// </summary>
    public class TouchEffect : RoutingEffect
    {
        /// <summary>
        /// Occurs when a finger touches this element.
        /// </summary>
        public event TouchActionEventHandler TouchAction;

        public TouchEffect() : base("XamarinDocs.TouchEffect")
        {
        }

        public bool Capture { set; get; }

        public void OnTouchAction(Element element, TouchActionEventArgs args)
        {
            TouchAction?.Invoke(element, args);
        }
    }
}
