using System;

namespace PDFCombiner.Models
{
    /// <summary>
    /// Thrown when a file cannot be read as a PDF.
    /// </summary>
    public class IncorrectPdfFileException : Exception
    {
        /// <summary>
        /// Names the file and keeps the reason it could not be read.
        /// </summary>
        public IncorrectPdfFileException(string filePath, Exception innerException)
            : base("Not a readable PDF file: " + filePath, innerException)
        {
        }
    }
}
