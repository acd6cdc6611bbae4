/*
 * Code-behind for the progress view; in design mode it adds a ViewModelLocator as the "Locator"
 * resource before loading the XAML.
 */
namespace PDFCombiner.Views
{
    public partial class ProgressReporterView
    {
        public ProgressReporterView()
        {
            //Nur für den Designer!
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                Resources.Add("Locator", new PDFCombiner.Locators.ViewModelLocator());
            }

            InitializeComponent();
        }
    }
}
