/*
 * Reports progress for long tasks through two bound properties, Message and Progress, and two
 * events that tell listeners when to show or hide a progress bar. StartProgessReporting resets to
 * 0 and raises the show event. StopProgressReporting sets 100 and raises the hide event, and
 * ChangeProgress or ChangeMessage update the bar in between.
 */
using System;
using PDFCombiner.Common;
using SimpleMvvmToolkit;

namespace PDFCombiner.ViewModels
{
    public class ProgressReporterViewModel : ViewModelBase<ProgressReporterViewModel>, IProgressReporter
    {
		private EventHandler<NotificationEventArgs> showedProgressbar;

		private EventHandler<NotificationEventArgs> hidProgressBar;

        private string message;

        private int progress;

		public event EventHandler<NotificationEventArgs> ShowedProgressbar
		{
			// Lock-free subscription: builds the combined delegate from the value just read and
			// stores it only if the field still holds that value, otherwise retries with the newer
			// value, so concurrent adds are not lost.
			add
			{
				EventHandler<NotificationEventArgs> handler = this.showedProgressbar;
				EventHandler<NotificationEventArgs> initial;
				do
				{
					initial = handler;
					EventHandler<NotificationEventArgs> update = (EventHandler<NotificationEventArgs>)Delegate.Combine(initial, value);
					handler = System.Threading.Interlocked.CompareExchange(ref this.showedProgressbar, update, initial);
				}
				while (handler != initial);
			}

			// Same compare-and-retry loop as add, removing the handler instead of combining it.
			remove
			{
				EventHandler<NotificationEventArgs> handler = this.showedProgressbar;
				EventHandler<NotificationEventArgs> initial;
				do
				{
					initial = handler;
					EventHandler<NotificationEventArgs> update = (EventHandler<NotificationEventArgs>)Delegate.Remove(initial, value);
					handler = System.Threading.Interlocked.CompareExchange(ref this.showedProgressbar, update, initial);
				}
				while (handler != initial);
			}
		}
		
		public event EventHandler<NotificationEventArgs> HidProgressBar
		{
			add
			{
				EventHandler<NotificationEventArgs> handler = this.hidProgressBar;
				EventHandler<NotificationEventArgs> initial;
				do
				{
					initial = handler;
					EventHandler<NotificationEventArgs> update = (EventHandler<NotificationEventArgs>)Delegate.Combine(initial, value);
					handler = System.Threading.Interlocked.CompareExchange(ref this.hidProgressBar, update, initial);
				}
				while (handler != initial);
			}

			remove
			{
				EventHandler<NotificationEventArgs> handler = this.hidProgressBar;
				EventHandler<NotificationEventArgs> initial;
				do
				{
					initial = handler;
					EventHandler<NotificationEventArgs> update = (EventHandler<NotificationEventArgs>)Delegate.Remove(initial, value);
					handler = System.Threading.Interlocked.CompareExchange(ref this.hidProgressBar, update, initial);
				}
				while (handler != initial);
			}
		}
        
        public int Progress
        {
            get
            {
                return this.progress;
            }

            set
            {
                // Kept within 0–100, e.g. 150 becomes 100 and -5 becomes 0.
                this.progress = Math.Min(100, Math.Max(0, value));
                this.NotifyPropertyChanged(m => m.Progress);
            }
        }

        public string Message
        {
            get
            {
                return this.message;
            }

            set
            {
                this.message = value;
                this.NotifyPropertyChanged(m => m.Message);
            }
        }

        protected virtual void OnShow(NotificationEventArgs notificationEventArgs)
        {
            if (this.showedProgressbar != null)
            {
                this.showedProgressbar(this, notificationEventArgs);
            }
        }

        protected virtual void OnHide(NotificationEventArgs notificationEventArgs)
        {
            if (this.hidProgressBar != null)
            {
                this.hidProgressBar(this, notificationEventArgs);
            }
        }

        public void StartProgessReporting()
        {
            this.ChangeProgress(0, "Starting");
            // Raised with null event arguments, so handlers must not read them.
            this.OnShow(null);
        }

        public void StopProgressReporting()
        {
            this.ChangeProgress(100, "Finished");
			this.OnHide(null);
        }
        
        public void ChangeProgress(double percent, string messageToShow)
        {
            this.Message = messageToShow;
            // The cast truncates, e.g. 74.9 shows as 74; the value is then clamped by the Progress
            // setter.
            this.Progress = (int)percent;
        }

        public void ChangeMessage(string messageToShow)
        {
            this.Message = messageToShow;
        }
    }
}
