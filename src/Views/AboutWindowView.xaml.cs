/*
 * Builds the about window, registering a view-model locator resource only at design time and
 * labelling the window with the assembly's version.
 */
using System.ComponentModel;
using System.Windows;
using PDFCombiner.Locators;

namespace PDFCombiner.Views
{
    public partial class AboutWindowView : Window
    {
        public AboutWindowView()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                // Added before InitializeComponent so the resource already exists while the markup
                // loads.
                Resources.Add("Locator", new ViewModelLocator());
            }
            InitializeComponent();
            lbl_version.Content = "Version " + typeof(AboutWindowView).Assembly.GetName().Version;
        }
    }
}
