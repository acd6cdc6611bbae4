namespace PDFCombiner
{
    /// <summary>
    /// The application: App.xaml gives the "Locator" resource that the views bind and opens the
    /// main window.
    /// </summary>
    public partial class App
    {
    }
}
