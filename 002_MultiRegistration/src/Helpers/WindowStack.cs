using System.Collections.Generic;
using System.Windows;

namespace MultiRegistration.Helpers
{
    /// <summary>
    /// The palette's open windows, the most recently opened on top; each new window is owned by
    /// the top one.
    /// </summary>
    public class WindowStack : Stack<Window>
    {
    }
}
