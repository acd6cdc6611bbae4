/*
 * Checks that a PdfFile reads name, path, page count and a full default range from a real PDF, and
 * rejects unreadable content with IncorrectPdfFileException.
 */
using System.IO;
using PDFCombiner.Models;
using Xunit;

namespace PDFCombiner.Tests
{
    public class PdfFileTests : PdfTestBase
    {
        [Fact]
        public void ReadsPagesAndRangeOfAPdf()
        {
            string path = this.MakePdf(3);

            var file = new PdfFile(path);

            Assert.Equal(Path.GetFileName(path), file.FileName);
            Assert.Equal(path, file.FilePath);
            Assert.Equal(3, file.NumberOfPages);
            Assert.Equal(1, file.PageFrom);
            Assert.Equal(3, file.PageTo);
            // Size is in MB rounded to two places, so a tiny test PDF comes out at about 0.
            Assert.InRange(file.FileSize, 0, 0.01);
        }

        [Fact]
        public void RejectsAFileThatIsNotAPdf()
        {
            string path = Path.Combine(this.Folder, "notes.pdf");
            File.WriteAllText(path, "not a PDF");

            Assert.Throws<IncorrectPdfFileException>(() => new PdfFile(path));
        }
    }
}
