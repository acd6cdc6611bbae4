using PDFCombiner.ViewModels;

namespace PDFCombiner.Locators
{
    /// <summary>
    /// Gives the views their view models. The progress reporter and the donation view model are
    /// shared, so the main view model and the views that show them use the same instances.
    /// </summary>
    public class ViewModelLocator
    {
        private PdfFileViewModel pdfFileViewModel;

        /// <summary>
        /// The shared progress reporter.
        /// </summary>
        public static ProgressReporterViewModel ProgressReporterViewModel { get; } = new ProgressReporterViewModel();

        /// <summary>
        /// The shared donation view model.
        /// </summary>
        public static PayPalDonateViewModel PayPalDonateViewModel { get; } = new PayPalDonateViewModel();

        /// <summary>
        /// The main window's view model, made on first use.
        /// </summary>
        public PdfFileViewModel PdfFileViewModel
        {
            get
            {
                if (this.pdfFileViewModel == null)
                {
                    this.pdfFileViewModel = new PdfFileViewModel();
                }

                return this.pdfFileViewModel;
            }
        }
    }
}
