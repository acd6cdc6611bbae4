using System;
using System.Collections.Generic;
using PDFCombiner.Common;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace PDFCombiner.Models
{
    /// <summary>
    /// Combines the chosen pages of a list of PDF files into one PDF.
    /// </summary>
    public class PdfCombiner
    {
        private readonly List<PdfFile> pdfFiles;

        private readonly IProgressReporter progressReporter;

        /// <summary>
        /// Copies the list, so later changes to it do not reach a running combine.
        /// </summary>
        public PdfCombiner(IEnumerable<PdfFile> pdfFiles, IProgressReporter progressReporter)
        {
            this.pdfFiles = new List<PdfFile>(pdfFiles);
            this.progressReporter = progressReporter;
        }

        /// <summary>
        /// Writes pages PageFrom..PageTo of each file, in list order, to fileName. Returns false
        /// when a file cannot be read, a range lies outside its file or the result cannot be saved.
        /// </summary>
        public bool Combine(string fileName)
        {
            this.progressReporter.StartProgessReporting();
            try
            {
                using (var outputDocument = new PdfDocument())
                {
                    for (int i = 0; i < this.pdfFiles.Count; i++)
                    {
                        var pdfFile = this.pdfFiles[i];
                        using (var inputDocument = PdfReader.Open(pdfFile.FilePath, PdfDocumentOpenMode.Import))
                        {
                            for (int page = pdfFile.PageFrom; page <= pdfFile.PageTo; page++)
                            {
                                outputDocument.AddPage(inputDocument.Pages[page - 1]);
                            }
                        }

                        this.progressReporter.ChangeProgress(100d * (i + 1) / this.pdfFiles.Count, "Combined: " + pdfFile.FileName);
                    }

                    outputDocument.Save(fileName);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                this.progressReporter.StopProgressReporting();
            }
        }
    }
}
