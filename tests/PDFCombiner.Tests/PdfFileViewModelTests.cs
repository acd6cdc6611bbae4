/*
 * Drives the main view model as a window would: its starting state, moving and removing selected
 * files, sorting by a column header and button states. All files from ViewModelWithFiles share one
 * one-page PDF, so the asserts compare distinct PdfFile instances, not paths.
 */
using System.Linq;
using PDFCombiner.Locators;
using PDFCombiner.Models;
using Xunit;

namespace PDFCombiner.Tests
{
    public class PdfFileViewModelTests : PdfTestBase
    {
        [Fact]
        public void StartsWithTheDonationRowAndAddEnabled()
        {
            var viewModel = new ViewModelLocator().PdfFileViewModel;

            Assert.False(string.IsNullOrEmpty(ViewModelLocator.PayPalDonateViewModel.MessageToUser));
            Assert.StartsWith("https://", ViewModelLocator.PayPalDonateViewModel.TargetUrl);
            Assert.False(viewModel.ShowProgressBar);
            Assert.Equal(0, viewModel.ProgressRowHeight);
            Assert.Equal(53, viewModel.PayPalDonationHeigh);
            Assert.True(viewModel.CanAddAndManipulate);
            // With an empty list there is nothing to combine, while adding stays enabled.
            Assert.False(viewModel.CanCombine);
        }

        [Fact]
        public void MoveUpLeavesFilesPackedAtTheTopAndKeepsSelection()
        {
            var viewModel = this.ViewModelWithFiles(5, out PdfFile[] f);
            viewModel.SelectedPdfFiles = new[] { f[0], f[1], f[4] };

            // f[0] and f[1] are already at the top and stay put; only f[4] moves, one place up
            // past f[3].
            viewModel.MoveUp();

            Assert.Equal(new[] { f[0], f[1], f[2], f[4], f[3] }, viewModel.PdfFiles);
            Assert.All(new[] { f[0], f[1], f[4] }, file => Assert.True(file.IsSelected));
        }

        [Fact]
        public void MoveDownLeavesFilesPackedAtTheEnd()
        {
            var viewModel = this.ViewModelWithFiles(5, out PdfFile[] f);
            viewModel.SelectedPdfFiles = new[] { f[4], f[3], f[1] };

            // f[4] and f[3] already sit at the end, so only f[1] moves, swapping with f[2].
            viewModel.MoveDown();

            Assert.Equal(new[] { f[0], f[2], f[1], f[3], f[4] }, viewModel.PdfFiles);
            Assert.True(f[1].IsSelected);
        }

        [Fact]
        public void RemoveFilesRemovesTheSelectedOnes()
        {
            var viewModel = this.ViewModelWithFiles(3, out PdfFile[] f);
            viewModel.SelectedPdfFiles = new[] { f[0], f[2] };

            viewModel.RemoveFiles();

            Assert.Equal(new[] { f[1] }, viewModel.PdfFiles);
        }

        [Fact]
        public void SortByAHeaderAndReverseOnTheSameOne()
        {
            var viewModel = this.ViewModelWithFiles(3, out PdfFile[] f);
            f[0].PageTo = 2;
            f[2].PageTo = 0;

            // PageTo is 2, 1 and 0 for f[0], f[1] and f[2], so the first sort ascends to f[2],
            // f[1], f[0]; the same header reverses it, and an unknown header changes nothing.
            viewModel.Sort("To page");
            Assert.Equal(new[] { f[2], f[1], f[0] }, viewModel.PdfFiles);

            viewModel.Sort("To page");
            Assert.Equal(new[] { f[0], f[1], f[2] }, viewModel.PdfFiles);

            viewModel.Sort("Unknown");
            Assert.Equal(new[] { f[0], f[1], f[2] }, viewModel.PdfFiles);
        }

        [Fact]
        public void ButtonsFollowTheSelectionAndTheWork()
        {
            var viewModel = this.ViewModelWithFiles(2, out PdfFile[] f);

            viewModel.SelectedPdfFiles = new PdfFile[0];
            viewModel.UpdateButtonState();
            Assert.False(viewModel.CanMoveOrDelete);
            Assert.True(viewModel.CanCombine);
            // With no selection, moving and deleting are off but combining is on because the list
            // holds files; the text is plural for zero and two selected files, singular for one.
            Assert.Equal("Remove files", viewModel.DeleteButtonText);

            viewModel.SelectedPdfFiles = new[] { f[1] };
            viewModel.UpdateButtonState();
            Assert.True(viewModel.CanMoveOrDelete);
            Assert.Equal("Remove file", viewModel.DeleteButtonText);

            viewModel.SelectedPdfFiles = f.ToList();
            // With false, every button is expected to be disabled even with files and a selection
            // present.
            viewModel.UpdateButtonState(false);
            Assert.False(viewModel.CanAddAndManipulate);
            Assert.False(viewModel.CanMoveOrDelete);
            Assert.False(viewModel.CanCombine);
            Assert.Equal("Remove files", viewModel.DeleteButtonText);
        }
    }
}
