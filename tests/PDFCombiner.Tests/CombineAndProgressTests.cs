/*
 * Combines real PDFs and checks the shared progress reporter: which pages reach the output and in
 * what order, that a failed combine writes no file and brings back the donation row, and how
 * progress is clamped.
 */
using System.IO;
using System.Linq;
using PDFCombiner.Locators;
using PDFCombiner.Models;
using PdfSharp.Pdf.IO;
using Xunit;

namespace PDFCombiner.Tests
{
    public class CombineAndProgressTests : PdfTestBase
    {
        [Fact]
        public void CombinesEachFilesRangeInListOrder()
        {
            var viewModel = new ViewModelLocator().PdfFileViewModel;
            // Three 100-point pages keeping pages 2..3, then two 200-point pages keeping page 1,
            // so the output widths should read 100, 100, 200. The initializers override the
            // all-pages range that the constructor sets.
            var first = new PdfFile(this.MakePdf(3, 100)) { PageFrom = 2 };
            var second = new PdfFile(this.MakePdf(2, 200)) { PageTo = 1 };
            viewModel.PdfFiles.Add(first);
            viewModel.PdfFiles.Add(second);
            string result = Path.Combine(this.Folder, "result.pdf");

            bool combined = new PdfCombiner(viewModel.PdfFiles, ViewModelLocator.ProgressReporterViewModel).Combine(result);

            Assert.True(combined);
            using (var document = PdfReader.Open(result, PdfDocumentOpenMode.Import))
            {
                Assert.Equal(new[] { 100d, 100d, 200d }, document.Pages.Cast<PdfSharp.Pdf.PdfPage>().Select(page => page.Width.Point));
            }

            // Progress is 100 * (i + 1) / count: 50 after the first of two files, then 100 after
            // the second.
            Assert.Equal(100, ViewModelLocator.ProgressReporterViewModel.Progress);
        }

        [Fact]
        public void RangeOutsideTheFileFailsAndHidesTheProgressRow()
        {
            var viewModel = new ViewModelLocator().PdfFileViewModel;
            // Page 3 of a two-page file is index 2, which does not exist; the exception is caught
            // before Save, and the finally step still stops reporting.
            viewModel.PdfFiles.Add(new PdfFile(this.MakePdf(2)) { PageTo = 3 });
            string result = Path.Combine(this.Folder, "result.pdf");

            bool combined = new PdfCombiner(viewModel.PdfFiles, ViewModelLocator.ProgressReporterViewModel).Combine(result);

            Assert.False(combined);
            Assert.False(File.Exists(result));
            Assert.False(viewModel.ShowProgressBar);
            Assert.Equal(53, viewModel.PayPalDonationHeigh);
        }

        [Fact]
        public void ReporterClampsProgressAndSwapsTheRows()
        {
            var viewModel = new ViewModelLocator().PdfFileViewModel;
            var reporter = ViewModelLocator.ProgressReporterViewModel;

            reporter.StartProgessReporting();
            Assert.True(viewModel.ShowProgressBar);
            Assert.Equal(35, viewModel.ProgressRowHeight);
            Assert.Equal(0, viewModel.PayPalDonationHeigh);
            Assert.Equal(0, reporter.Progress);

            reporter.ChangeProgress(130, "Past the end");
            Assert.Equal(100, reporter.Progress);
            reporter.ChangeProgress(-5, "Before the start");
            Assert.Equal(0, reporter.Progress);
            // 66.7 is expected to give 66, so the fraction is dropped rather than rounded; 130 and
            // -5 above end at the 0 and 100 bounds.
            reporter.ChangeProgress(66.7, "Part");
            Assert.Equal(66, reporter.Progress);
            Assert.Equal("Part", reporter.Message);

            reporter.StopProgressReporting();
            Assert.False(viewModel.ShowProgressBar);
            Assert.Equal(0, viewModel.ProgressRowHeight);
            Assert.Equal(53, viewModel.PayPalDonationHeigh);
            Assert.Equal("Finished", reporter.Message);
        }
    }
}
