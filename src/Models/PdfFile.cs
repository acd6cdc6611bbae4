using System;
using System.IO;
using PDFCombiner.Common;
using PdfSharp.Pdf.IO;
using SimpleMvvmToolkit;

namespace PDFCombiner.Models
{
    /// <summary>
    /// A PDF file in the list, with the range of its pages that will be combined.
    /// </summary>
    public class PdfFile : ViewModelBase<PdfFile>, ISelectable
    {
        private bool isSelected;

        private int pageFrom;

        private int pageTo;

        /// <summary>
        /// Reads the file's page count and size; the range starts as all its pages.
        /// </summary>
        public PdfFile(string filePath)
        {
            try
            {
                using (var document = PdfReader.Open(filePath, PdfDocumentOpenMode.Import))
                {
                    this.NumberOfPages = document.PageCount;
                }
            }
            catch (Exception exception)
            {
                throw new IncorrectPdfFileException(filePath, exception);
            }

            this.FilePath = filePath;
            this.FileName = Path.GetFileName(filePath);
            this.FileSize = Math.Round(new FileInfo(filePath).Length / (1024d * 1024d), 2);
            this.PageFrom = 1;
            this.PageTo = this.NumberOfPages;
        }

        /// <summary>
        /// File name without its folder.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Full path of the file.
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Number of pages in the file.
        /// </summary>
        public int NumberOfPages { get; private set; }

        /// <summary>
        /// File size in MB.
        /// </summary>
        public double FileSize { get; private set; }

        /// <summary>
        /// First page to combine, counted from 1.
        /// </summary>
        public int PageFrom
        {
            get
            {
                return this.pageFrom;
            }

            set
            {
                this.pageFrom = value;
                this.NotifyPropertyChanged(m => m.PageFrom);
            }
        }

        /// <summary>
        /// Last page to combine, counted from 1.
        /// </summary>
        public int PageTo
        {
            get
            {
                return this.pageTo;
            }

            set
            {
                this.pageTo = value;
                this.NotifyPropertyChanged(m => m.PageTo);
            }
        }

        /// <summary>
        /// Whether the file's row is selected in the list.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }

            set
            {
                this.isSelected = value;
                this.NotifyPropertyChanged(m => m.IsSelected);
            }
        }
    }
}
