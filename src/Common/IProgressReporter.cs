/*
 * Defines how code reports progress: start and stop reporting, set a percentage with a message,
 * change the message alone, and raise show and hide events.
 */
using System;
using SimpleMvvmToolkit;

namespace PDFCombiner.Common
{
    public interface IProgressReporter
    {
        void StartProgessReporting();

        void StopProgressReporting();

        void ChangeProgress(double percent, string messageToShow);

        void ChangeMessage(string messageToShow);

        event EventHandler<NotificationEventArgs> ShowedProgressbar;

        event EventHandler<NotificationEventArgs> HidProgressBar;
    }
}
