/*
 * Holds the list of PDF files the user builds for merging, and drives the window's adding,
 * reordering, removing, sorting and combining. Files are read on a worker thread, and each one is
 * added to the bound collection through the application dispatcher. Before every longer operation
 * UpdateButtonState(false) disables the controls, and UpdateButtonState(true) afterwards works out
 * again which ones apply for the current selection and list size. The shared progress reporter's
 * show and hide events toggle ShowProgressBar, which swaps the heights of the progress row and the
 * donation row. SelectedPdfFiles is assigned from outside and must be non-null before MoveUp,
 * MoveDown, RemoveFiles or OpenSelectedPdfs run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using PDFCombiner.Common;
using PDFCombiner.Locators;
using PDFCombiner.Models;
using PDFCombiner.Views;
using SimpleMvvmToolkit;

namespace PDFCombiner.ViewModels
{
    public class PdfFileViewModel : ViewModelBase<PdfFileViewModel>
	{
		private bool canAddAndManipulate;

        private bool canMoveOrDelete;

        private bool canCombine;

        private ObservableCollection<PdfFile> pdfFiles;

        /// <summary>
        /// Direction of the last Sort call; calling Sort again on the same column flips it.
        /// </summary>
        private bool ascending = true;

        private bool openResultPdf;

        private readonly IProgressReporter progressReporter;

        private bool showProgressBar;

        private string deleteButtonText;

		/// <summary>
		/// Guards PdfFiles and the button flags against the add and combine worker threads and the
		/// UI thread.
		/// </summary>
		private object syncObject;

        /// <summary>
        /// Column used by the last Sort call. Adding or moving files clears it, so the next sort on
        /// any column starts ascending.
        /// </summary>
        private string columnName;

        /// <summary>
        /// Header and direction tracked by SortElementsInGrid to alternate direction on repeated
        /// clicks of one header.
        /// </summary>
        private GridViewColumnHeader lastHeaderClicked;

        private ListSortDirection lastDirection;

	    /// <summary>
	    /// Constructor where all neccessary properties are set.
	    /// </summary>
        public PdfFileViewModel()
        {
			// Created first because UpdateButtonState and the collection operations lock on it.
			this.syncObject = new object();
            this.CanAddAndManipulate = true;
            this.CanCombine = false;
            this.CanMoveOrDelete = false;
            this.PdfFiles = new ObservableCollection<PdfFile>();
            // Shares one progress reporter with the rest of the application; its show and hide
            // events switch the progress row on and off here.
            this.progressReporter = ViewModelLocator.ProgressReporterViewModel;
            this.progressReporter.HidProgressBar += this.HandlerHidProgressBar;
            this.progressReporter.ShowedProgressbar += this.HandlerShowedProgressbar;
            this.DeleteButtonText = "Remove file";
            // Fills the donation view model's link and user message shown in the donation row.
            var payPalDonateViewModel = ViewModelLocator.PayPalDonateViewModel;
            payPalDonateViewModel.TargetUrl = @"https://www.paypal.com/cgi-bin/webscr?cmd=_donations&business=YOUR_PAYPAL_BUTTON_ID&lc=GB&item_name=PDF%20Combiner%20Donation&currency_code=USD&bn=PP%2dDonationsBF%3abtn_donateCC_LG%2egif%3aNonHosted";
            payPalDonateViewModel.MessageToUser = "If you find this application valuable please donate it. These founds will be dedicated for its future development.";
            this.ShowProgressBar = false;
        }

	    /// <summary>
	    /// Return and set value if result PDFs should be opened.
	    /// </summary>
        public bool OpenResultPdf
	    {
	        get
	        {
	            return this.openResultPdf;
	        }

	        set
	        {
	            this.openResultPdf = value;
                this.NotifyPropertyChanged(m => m.OpenResultPdf);
	        }
	    }

        /// <summary>
        /// Selected PDF files.
        /// </summary>
        public IList<PdfFile> SelectedPdfFiles { get; set; }

        /// <summary>
        /// Contilled PDF files that will be combined.
        /// </summary>
        public ObservableCollection<PdfFile> PdfFiles
        {
            get
            {
                return this.pdfFiles;
            }
            
            set
            {
                this.pdfFiles = value;
                this.NotifyPropertyChanged(m => m.PdfFiles);
            }
        }

        /// <summary>
        /// Controlls possibility to interact with control for adding and manipulating.
        /// </summary>
        public bool CanAddAndManipulate
        {
            get { return this.canAddAndManipulate; }
            set
            {
                this.canAddAndManipulate = value;
                this.NotifyPropertyChanged(m => m.CanAddAndManipulate);
            }
        }

        /// <summary>
        /// Controlls possibility to interact with controls for moving and deleting.
        /// </summary>
        public bool CanMoveOrDelete
        {
            get { return this.canMoveOrDelete; }
            set
            {
                this.canMoveOrDelete = value;
                this.NotifyPropertyChanged(m => m.CanMoveOrDelete);
            }
        }

        /// <summary>
        /// Controlls possibility to interact with control for combining.
        /// </summary>
        public bool CanCombine
        {
            get { return this.canCombine; }
            set
            {
                this.canCombine = value;
                this.NotifyPropertyChanged(m => m.CanCombine);
            }
        }

        /// <summary>
        /// Remove button text. Displays value on application user interface (GUI).
        /// </summary>
        public string DeleteButtonText
        {
            get { return this.deleteButtonText; }
            set
            {
                this.deleteButtonText = value;
                this.NotifyPropertyChanged(m => m.DeleteButtonText);
            }
        }

        /// <summary>
        /// Controls if progress bar is shown or not.
        /// </summary>
        public bool ShowProgressBar
        {
            get
            {
                return this.showProgressBar;
            }

            set
            {
                // ProgressRowHeight and PayPalDonationHeigh are derived from this flag, so their
                // change notifications are raised here too.
                this.showProgressBar = value;
                this.NotifyPropertyChanged(m => m.ShowProgressBar);
                this.NotifyPropertyChanged(m => m.ProgressRowHeight);
                this.NotifyPropertyChanged(m => m.PayPalDonationHeigh);
            }
        }	

        /// <summary>
        /// Controls progress row height in grid row component in XAML.
        /// </summary>
        public int ProgressRowHeight
        {
            // 35 while a task reports progress, otherwise 0. This always mirrors
            // PayPalDonationHeigh, so only one of the two rows is visible.
            get { return this.ShowProgressBar ? 35 : 0; }
        }

        /// <summary>
        /// Controls PayPal donation row height in grid row component in XAML.
        /// </summary>
        public int PayPalDonationHeigh
        {
            get { return this.ShowProgressBar ? 0 : 53; }
        }

        /// <summary>
        /// Shows about window.
        /// </summary>
        public void AboutInformation()
        {
            var aboutWindowView = new AboutWindowView();
            aboutWindowView.ShowDialog();
        }

        /// <summary>
        /// Add PDFs to PDF file collection.
        /// </summary>
        public void AddFiles()
        {
            // Disables the controls while the dialog is open; Cancel re-enables them and a
            // confirmed choice leaves that to the worker thread.
            this.UpdateButtonState(false);
            var openFileDialog = new OpenFileDialog
            {
                DefaultExt = ".pdf",
                Filter = "PDF file|*.pdf",
                Multiselect = true,
                CheckPathExists = true,
                CheckFileExists = true
            };

            bool? result = openFileDialog.ShowDialog();
            if (result == true)
            {
                // The chosen paths are read on a new thread so the window stays responsive; the
                // array is passed as the thread's start argument.
                new Thread(this.ProccessFilesToAdd).Start(openFileDialog.FileNames);
            }
            else
            {
                this.UpdateButtonState(true);
            }
        }

        /// <summary>
        /// Add PDFs while dragging files on the window
        /// </summary>
        public void AddFiles(string[] filesToAdd)
        {
            this.UpdateButtonState(false);
            // Dropped paths take the same worker-thread route as the dialog; a null array is
            // ignored by ProccessFilesToAdd.
            new Thread(this.ProccessFilesToAdd).Start(filesToAdd);
        }

        /// <summary>
        /// Proccess files separate thread.
        /// </summary>
        private void ProccessFilesToAdd(object filesToAddObject)
        {
            // A string[] passes this cast. A null or empty list does nothing, including not
            // re-enabling the buttons disabled by the caller.
            IList<string> filesToAdd = filesToAddObject as IList<string>;
            if (filesToAdd != null && filesToAdd.Count > 0)
            {
                this.UpdateButtonState(false);
                this.progressReporter.StartProgessReporting();
                int count = filesToAdd.Count;
                var notAdded = new List<string>();
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        // Any manual order change invalidates the sort toggle, so the next Sort
                        // starts ascending.
                        this.columnName = string.Empty;
                        this.progressReporter.ChangeMessage("Adding: " + filesToAdd[i]);
                        // Opening each path may throw IncorrectPdfFileException; such paths are
                        // collected in notAdded and the loop carries on.
                        var pdfFile = new PdfFile(filesToAdd[i]);
                        // PdfFiles is bound to the UI and must be changed on the dispatcher
                        // thread. Each add finishes there before the next file is read, so files
                        // keep their input order and the button state after the loop counts them.
                        if (Application.Current.Dispatcher.CheckAccess())
                        {
                            lock (this.syncObject)
                            {
                                this.PdfFiles.Add(pdfFile);
                            }
                        }
                        else
                        {
                            Application.Current.Dispatcher.Invoke(
                                () =>
                                {
                                    lock (this.syncObject)
                                    {
                                        this.PdfFiles.Add(pdfFile);
                                    }
                                });
                        }

                        // Progress is reported before the next file, e.g. with 4 files: 0, 25, 50,
                        // 75; StopProgressReporting then sets 100.
                        this.progressReporter.ChangeProgress(
                            100d * i / count,
                            "Added: " + pdfFile.FileName);
                    }
                    catch (IncorrectPdfFileException)
                    {
                        notAdded.Add(filesToAdd[i]);
                    }
                }

                this.progressReporter.StopProgressReporting();
                if (notAdded.Count > 0)
                {
                    // Lists every rejected path in one warning dialog after progress reporting has
                    // ended.
                    var combinerWarningViewModel = 
                        new CombinerWarningViewModel("Error", "Files:", " have not been added because error occured during files processing.", notAdded);
                    if (Application.Current.Dispatcher.CheckAccess())
                    {
                        new CombinerWarningWindow(combinerWarningViewModel).ShowDialog();
                    }
                    else
                    {
                        // The dialog is queued on the UI thread without waiting, so the worker
                        // goes on to re-enable the buttons straight away.
                        Application.Current.Dispatcher.BeginInvoke(
                                () =>
                                {
                                    new CombinerWarningWindow(combinerWarningViewModel).ShowDialog();
                                });
                    }
                }

                this.UpdateButtonState(true);
            }
        }

        /// <summary>
        /// Moves PDFs up in PDF file collection. 
        /// </summary>
        public void MoveUp()
        {
            // Items already at the top stay put. Positions are sorted ascending and the item at
            // sorted index i moves up one unless it sits at index i, which means every item above
            // it is selected too. Example: selected positions 0, 1, 3 leave 0 and 1 alone and move
            // 3 to 2.
            if (this.SelectedPdfFiles.Count > 0)
            {
                lock (this.syncObject)
                {
                    this.columnName = string.Empty;
                    var selectedItems = new Dictionary<int, PdfFile>();
                    var positions = new List<int>();
                    foreach (var selectedPdfFile in this.SelectedPdfFiles)
                    {
                        int position = this.PdfFiles.IndexOf(selectedPdfFile);
                        // The collection index is the key, so the moved item can be looked up by
                        // its original position after sorting.
                        selectedItems.Add(position, selectedPdfFile);
                        positions.Add(position);
                    }

                    this.UpdateButtonState(false);
                    positions.Sort();
                    for (int i = 0; i < positions.Count; i++)
                    {
                        if (i != positions[i])
                        {
                            this.PdfFiles.RemoveAt(positions[i]);
                            this.PdfFiles.Insert(positions[i] - 1, selectedItems[positions[i]]);
                        }
                    }

                    this.UpdateButtonState(true);
                    // Sets IsSelected again on every moved file so the same files are selected
                    // after the remove-and-insert steps.
                    foreach (var selectedItem in selectedItems.Values)
                    {
                        selectedItem.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Moves PDFs down in PDF file collection. 
        /// </summary>
        public void MoveDown()
        {
            // Mirror of MoveUp: positions are handled from the bottom, and an item stays if every
            // slot below it is also selected. Example: in 5 files with positions 4 and 2 selected,
            // 4 stays (5-0-1 = 4) and 2 moves to 3 (5-1-1 = 3).
            if (this.SelectedPdfFiles.Count > 0)
            {
                lock (this.syncObject)
                {
                    this.columnName = string.Empty;
                    var selectedItems = new Dictionary<int, PdfFile>();
                    var positions = new List<int>();
                    foreach (var selectedPdfFile in this.SelectedPdfFiles)
                    {
                        int position = this.PdfFiles.IndexOf(selectedPdfFile);
                        selectedItems.Add(position, selectedPdfFile);
                        positions.Add(position);
                    }

                    this.UpdateButtonState(false);
                    positions.Sort();
                    positions.Reverse();
                    for (int i = 0; i < positions.Count; i++)
                    {
                        if (this.PdfFiles.Count - i - 1 != positions[i])
                        {
                            this.PdfFiles.RemoveAt(positions[i]);
                            this.PdfFiles.Insert(positions[i] + 1, selectedItems[positions[i]]);
                        }
                    }

                    this.UpdateButtonState(true);
                    foreach (var selectedItem in selectedItems.Values)
                    {
                        selectedItem.IsSelected = true;
                    }
                }
            }
        }
        
        /// <summary>
        /// Removes PDFs from PDF file collection.
        /// </summary>
        public void RemoveFiles()
        {
			lock (this.syncObject)
			{
				// Selected items are copied first because removing them from PdfFiles can change
				// the live SelectedPdfFiles list while it is enumerated.
				var selectedItems = new List<PdfFile>();
				if (this.SelectedPdfFiles.Count > 0)
				{
					foreach (var selectedPdfFile in this.SelectedPdfFiles)
					{
						selectedItems.Add(selectedPdfFile);
					}
				}

                this.UpdateButtonState(false);
                if (selectedItems.Count > 0)
                {
                    for (int i = selectedItems.Count - 1; i >= 0; i--)
                    {
                        this.PdfFiles.Remove(selectedItems[i]);
                    }
                }

                this.UpdateButtonState(true);
            }
        }	

        /// <summary>
        /// Combines PDFs into one separated thread.
        /// </summary>
        public void Combine()
        {
            // Combining, including the save dialog, runs on a new thread; CombinePdfs re-enables
            // the buttons when it ends.
            this.UpdateButtonState(false);
            new Thread(this.CombinePdfs).Start();
        }

        /// <summary>
        /// Combines PDFs into one.
        /// </summary>
        private void CombinePdfs()
        {
            this.UpdateButtonState(false);
            var saveFileDialog = new SaveFileDialog()
            {
                DefaultExt = ".pdf",
                Filter = "PDF file|*.pdf",
                CheckFileExists = false,
                OverwritePrompt = true
            };

            bool? result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                string fileName = saveFileDialog.FileName;
                PdfCombiner pdfCombiner;
                // The combiner is built under the lock so the add thread cannot change the list
                // while the combiner takes it.
                lock (this.syncObject)
                {
                    pdfCombiner = new PdfCombiner(this.PdfFiles, this.progressReporter);
                }
                
                // Combine returns false on failure; both outcomes are reported to the user in a
                // message box.
                if (pdfCombiner.Combine(fileName))
                {
                    MessageBox.Show("Files combined successfully.", "Task completed", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    // Opening the result is optional; a failure to launch the default viewer is
                    // ignored because the file has already been written.
                    if (this.OpenResultPdf)
                    {
                        try
                        {
                            // Combined PDF is opened in default tool for opening PDF files.
                            Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
                        }
                        catch (Exception)
                        {
                            // Do nothing
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Files not combined.", "Task not completed", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }

            this.UpdateButtonState(true);
        }

        /// <summary>
        /// Opens selected PDFs.
        /// </summary>
        public void OpenSelectedPdfs()
        {
            // Each selected file is opened through the shell with whatever program is registered
            // for its type.
            foreach (var selectedPdfFile in this.SelectedPdfFiles)
            {
                Process.Start(new ProcessStartInfo(selectedPdfFile.FilePath) { UseShellExecute = true });
            }
        }

        /// <summary>
        /// Handls progress bar show event.
        /// </summary>
        private void HandlerShowedProgressbar(object sender, NotificationEventArgs e)
        {
            // Raised by the progress reporter's StartProgessReporting and StopProgressReporting
            // through its show and hide events.
            this.ShowProgressBar = true;
        }

        /// <summary>
        /// Handles progress bar hide event.
        /// </summary>
        private void HandlerHidProgressBar(object sender, NotificationEventArgs e)
        {
            this.ShowProgressBar = false;
        }

        /// <summary>
        /// Updates button state depending on selected element of PD file collection.
        /// </summary>
        public void UpdateButtonState(bool buttonsEnable)
        {
            lock (this.syncObject)
            {
                this.CanAddAndManipulate = buttonsEnable;
                // Move and delete need at least one selected file and combining needs at least one
                // listed file; passing false disables all three.
                this.CanMoveOrDelete = buttonsEnable && this.SelectedPdfFiles != null && this.SelectedPdfFiles.Count > 0;
                this.CanCombine = buttonsEnable && this.PdfFiles != null && this.PdfFiles.Count > 0;
                // Label is singular only for exactly one selected file; zero or several give the
                // plural.
                this.DeleteButtonText = (this.SelectedPdfFiles != null && this.SelectedPdfFiles.Count == 1)
                                            ? "Remove file"
                                            : "Remove files";
            }
        }

        /// <summary>
        /// Updates button state to enabled state.
        /// </summary>
        public void UpdateButtonState()
        {
            // Parameterless form for callers that only re-enable the controls, such as a
            // selection-change binding.
            this.UpdateButtonState(true);
        }

        /// <summary>
        /// Files have been dropped on window.
        /// </summary>
        public void FilesDropped(object sender, DragEventArgs e)
        {
            // Only file-drop data is handled; other dragged content is ignored.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var filesToAdd = e.Data.GetData(DataFormats.FileDrop, true) as string[];
                this.AddFiles(filesToAdd);
            }
        }
	
        /// <summary>
        /// Sort pdf files based on columnName.
        /// </summary>
        public void Sort(string columnName)
        {   
            lock (this.syncObject) 
            {
                // Same column as last time flips the direction, e.g. "Name" twice gives ascending
                // then descending; a new column starts ascending.
                if (this.columnName == columnName)
                {
                    this.ascending = !this.ascending;
                }
                else
                {
                    this.ascending = true;
                }

                this.columnName = columnName;
                Func<PdfFile, object> keySelector;
                switch (this.columnName)
                {
                    case "Name":
                        keySelector = file => file.FileName;
                        break;
                    case "Path":
                        keySelector = file => file.FilePath;
                        break;
                    case "From page":
                        keySelector = file => file.PageFrom;
                        break;
                    case "To page":
                        keySelector = file => file.PageTo;
                        break;
                    case "Total pages":
                        keySelector = file => file.NumberOfPages;
                        break;
                    case "Size (MB)":
                        keySelector = file => file.FileSize;
                        break;
                    default:
                        // Unknown column names keep the current order, though the column and
                        // direction above have already been updated.
                        return;
                }

                // A new sorted collection replaces the old one, so the PdfFiles setter notifies
                // the bound list of the whole new order.
                this.PdfFiles = new ObservableCollection<PdfFile>(
                    this.ascending
                        ? this.PdfFiles.OrderBy(keySelector)
                        : this.PdfFiles.OrderByDescending(keySelector));
            }
        }

        /// <summary>
        /// Sort elements by click on grid view header.  
        /// </summary>
        private void SortElementsInGrid(object sender, RoutedEventArgs e)
        {
            var headerClicked = e.OriginalSource as GridViewColumnHeader;
            // Padding headers are the empty area right of the last column and are not sortable.
            if (headerClicked != null && headerClicked.Role != GridViewColumnHeaderRole.Padding)
            {
                ListSortDirection direction;
                if (headerClicked != this.lastHeaderClicked)
                {
                    direction = ListSortDirection.Ascending;
                }
                else
                {
                    if (this.lastDirection == ListSortDirection.Ascending)
                    {
                        direction = ListSortDirection.Descending;
                    }
                    else
                    {
                        direction = ListSortDirection.Ascending;
                    }
                }

                // Clears the template of the previously clicked header when another header is
                // clicked.
                if (this.lastHeaderClicked != null && this.lastHeaderClicked != headerClicked)
                {
                    this.lastHeaderClicked.Column.HeaderTemplate = null;
                }

                this.lastHeaderClicked = headerClicked;
                this.lastDirection = direction;
            }
        }
    }
}
