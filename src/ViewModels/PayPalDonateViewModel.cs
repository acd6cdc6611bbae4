using SimpleMvvmToolkit;

namespace PDFCombiner.ViewModels
{
    /// <summary>
    /// The donation row: a message to the user and the address that the Donate button opens.
    /// </summary>
    public class PayPalDonateViewModel : ViewModelBase<PayPalDonateViewModel>
    {
        private string targetUrl;

        private string messageToUser;

        /// <summary>
        /// Address opened in the default browser.
        /// </summary>
        public string TargetUrl
        {
            get
            {
                return this.targetUrl;
            }

            set
            {
                this.targetUrl = value;
                this.NotifyPropertyChanged(m => m.TargetUrl);
            }
        }

        /// <summary>
        /// Message shown beside the Donate button.
        /// </summary>
        public string MessageToUser
        {
            get
            {
                return this.messageToUser;
            }

            set
            {
                this.messageToUser = value;
                this.NotifyPropertyChanged(m => m.MessageToUser);
            }
        }
    }
}
