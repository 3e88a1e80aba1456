/*
 * Carries whether the user clicked, passed by each ad provider when it raises its close events.
 */
using System;

namespace Offers {
    public class AdClosedEventArgs : EventArgs {
        public bool WasClick { get; set; }
    }
}
