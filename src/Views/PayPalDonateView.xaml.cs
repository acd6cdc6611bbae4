/*
 * Donation panel that registers its own locator resource at design time, and whose click handler
 * opens the view model's target address through the shell.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using PDFCombiner.Locators;
using PDFCombiner.ViewModels;

namespace PDFCombiner.Views
{
    public partial class PayPalDonateView : UserControl
    {
        public PayPalDonateView()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                Resources.Add("Locator", new ViewModelLocator());
            }
            InitializeComponent();
        }

        /// <summary>
        /// The DataContext must be a PayPalDonateViewModel; any other value makes the cast throw
        /// when the button is clicked.
        /// </summary>
        private void DonateClick(object sender, RoutedEventArgs e)
        {
            // The shell opens the address in the default browser.
            Process.Start(new ProcessStartInfo(((PayPalDonateViewModel)DataContext).TargetUrl) { UseShellExecute = true });
        }
    }
}
