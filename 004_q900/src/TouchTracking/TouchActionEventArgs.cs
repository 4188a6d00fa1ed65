using System;

using Xamarin.Forms;

namespace TouchTracking
{
    /// <summary>
    /// Event args for the TouchAction event.
    /// </summary>
    public class TouchActionEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="id">Unique identifier for this touch.</param>
        /// <param name="type">The type of touch action.</param>
        /// <param name="location">Current location for this touch.</param>
        /// <param name="isInContact">True if touch makes contact with display.</param>
        public TouchActionEventArgs(long id, TouchActionType type, Point location, bool isInContact)
        {
            Id = id;
            Type = type;
            Location = location;
            IsInContact = isInContact;
        }

        public long Id { private set; get; }

        public TouchActionType Type { private set; get; }

        public Point Location { private set; get; }

        public bool IsInContact { private set; get; }
    }
}
