using System.Collections.Generic;

namespace PDFCombiner.ViewModels
{
    /// <summary>
    /// Texts and file list of the warning window.
    /// </summary>
    public class CombinerWarningViewModel
    {
        /// <summary>
        /// Sets the window's title, the texts above and below the list, and the listed files.
        /// </summary>
        public CombinerWarningViewModel(string title, string messageUp, string messageDown, IList<string> files)
        {
            this.Title = title;
            this.MessageUp = messageUp;
            this.MessageDown = messageDown;
            this.Files = files;
        }

        /// <summary>
        /// Window title.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Text above the file list.
        /// </summary>
        public string MessageUp { get; private set; }

        /// <summary>
        /// Text below the file list.
        /// </summary>
        public string MessageDown { get; private set; }

        /// <summary>
        /// Files the warning is about.
        /// </summary>
        public IList<string> Files { get; private set; }
    }
}
