using System;
using System.IO;
using PDFCombiner.Locators;
using PDFCombiner.Models;
using PDFCombiner.ViewModels;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Xunit;

namespace PDFCombiner.Tests
{
    /// <summary>
    /// Makes the PDFs a test needs in a folder of its own, deleted after the test. The tests share
    /// the Locator's static view models, so none of them runs in parallel with another.
    /// </summary>
    [Collection("Locator")]
    public abstract class PdfTestBase : IDisposable
    {
        protected readonly string Folder = Directory.CreateTempSubdirectory("PDFCombiner.Tests").FullName;

        /// <summary>
        /// Writes a PDF with the given number of pages, each the given width in points.
        /// </summary>
        protected string MakePdf(int pages, int width = 100)
        {
            string path = Path.Combine(this.Folder, Guid.NewGuid() + ".pdf");
            using (var document = new PdfDocument())
            {
                for (int i = 0; i < pages; i++)
                {
                    document.AddPage().Width = XUnit.FromPoint(width);
                }

                document.Save(path);
            }

            return path;
        }

        /// <summary>
        /// The main view model as the window gets it, holding the given number of one-page files.
        /// </summary>
        protected PdfFileViewModel ViewModelWithFiles(int count, out PdfFile[] files)
        {
            var viewModel = new ViewModelLocator().PdfFileViewModel;
            string path = this.MakePdf(1);
            files = new PdfFile[count];
            for (int i = 0; i < count; i++)
            {
                files[i] = new PdfFile(path);
                viewModel.PdfFiles.Add(files[i]);
            }

            return viewModel;
        }

        /// <summary>
        /// Deletes the test's folder.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(this.Folder, true);
        }
    }
}
