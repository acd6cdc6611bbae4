using System.ComponentModel;
using System.Windows.Controls;
using PDFCombiner.Locators;

namespace PDFCombiner.Views
{
    public partial class PayPalDonateView : UserControl
    {
        public PayPalDonateView()
        {
            // Added before InitializeComponent so design-time bindings to "Locator" resolve; the
            // running app skips this.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                Resources.Add("Locator", new ViewModelLocator());
            }
            InitializeComponent();
        }
    }
}
