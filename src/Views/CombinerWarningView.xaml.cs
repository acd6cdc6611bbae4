/*
 * Hosts a warning window whose bindings come from a view model the caller supplies; its close
 * handler simply closes the window.
 */
using System.Windows;
using PDFCombiner.ViewModels;

namespace PDFCombiner.Views
{
    public partial class CombinerWarningWindow : Window
    {
        public CombinerWarningWindow(CombinerWarningViewModel combinerWarningViewModel)
        {
            InitializeComponent();
            DataContext = combinerWarningViewModel;
        }

        private void CloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
