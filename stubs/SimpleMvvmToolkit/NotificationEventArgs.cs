// Stand-in for SimpleMvvmToolkit's NotificationEventArgs, which NuGet does not serve: PDFCombiner
// only passes it with its progress events and reads no member of it.
using System;

namespace SimpleMvvmToolkit
{
    /// <summary>
    /// Arguments of a notification event.
    /// </summary>
    public class NotificationEventArgs : EventArgs
    {
    }
}
