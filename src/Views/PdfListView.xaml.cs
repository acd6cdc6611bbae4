/*
 * Code-behind for the PDF list screen that hands button clicks, file drops, column sorting and row
 * double-clicks to the PdfFileViewModel held in layoutGrid's DataContext. Before any command that
 * depends on the selection, it copies the grid's selected PdfFile items into the view model's
 * SelectedPdfFiles. Each selection change also pushes the selection and asks the view model to
 * update its button state.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PDFCombiner.Models;
using PDFCombiner.ViewModels;

namespace PDFCombiner.Views
{
    public partial class PdfListView
    {
        public PdfListView()
        {
            //Nur für den Designer!
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                // In design mode a ViewModelLocator is added as the "Locator" resource before
                // InitializeComponent loads the XAML; at runtime this branch is skipped.
                Resources.Add("Locator", new PDFCombiner.Locators.ViewModelLocator());
            }
            
            InitializeComponent();
        }

        private void dg_pdfFiles_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var dg = sender as DataGrid;
            var dep = (FrameworkElement)e.MouseDevice.DirectlyOver;
            // A click on an element whose parent is a DataGridCell is left to the grid; a click
            // anywhere else in the grid clears the selection.
            if (dep.Parent is DataGridCell)
                return;

            if (dg != null)
            {
                // Both collections are cleared, so row and cell selection go together.
                dg.SelectedItems.Clear();
                dg.SelectedCells.Clear();
            }
        }

        private void OnSorting(object sender, DataGridSortingEventArgs e)
        {
            ((PdfFileViewModel)layoutGrid.DataContext).Sort(e.Column.Header.ToString());
            // The header text tells the view model how to sort, and marking the event handled
            // stops the grid's own sort from reordering the view as well.
            e.Handled = true;
        }

        private void OnDoubleClickOnGridRow(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                // The selection is synced first, so the view model holds the current rows when it
                // opens them.
                SendSelectedItemsToViewModel();
                ((PdfFileViewModel)layoutGrid.DataContext).OpenSelectedPdfs();
            }
        }

        private void Btn_Add_OnClick(object sender, RoutedEventArgs e)
        {
            ((PdfFileViewModel)layoutGrid.DataContext).AddFiles();
        }

        private void Btn_Combine_OnClick(object sender, RoutedEventArgs e)
        {
            ((PdfFileViewModel)layoutGrid.DataContext).Combine();
        }

        private void Btn_About_OnClick(object sender, RoutedEventArgs e)
        {
            ((PdfFileViewModel)layoutGrid.DataContext).AboutInformation();
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            ((PdfFileViewModel)layoutGrid.DataContext).FilesDropped(sender, e);
        }

        private void Btn_Remove_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Remove, Down and Up only act when at least one row is selected; with none, the click
            // does nothing.
            if (dg_pdfFiles.SelectedItems.Count > 0)
            {
                SendSelectedItemsToViewModel();
                ((PdfFileViewModel)layoutGrid.DataContext).RemoveFiles();
            }
        }

        private void Btn_Down_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (dg_pdfFiles.SelectedItems.Count > 0)
            {
                SendSelectedItemsToViewModel();
                ((PdfFileViewModel)layoutGrid.DataContext).MoveDown();
            }
        }

        private void Btn_Up_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (dg_pdfFiles.SelectedItems.Count > 0)
            {
                SendSelectedItemsToViewModel();
                ((PdfFileViewModel)layoutGrid.DataContext).MoveUp();
            }
        }

        private void SendSelectedItemsToViewModel()
        {
            var viewModel = (PdfFileViewModel)layoutGrid.DataContext;
            var tmpList = new List<PdfFile>();
            // Each selected item is cast to PdfFile, and a fresh list replaces SelectedPdfFiles on
            // every call.
            foreach (PdfFile pdfFile in dg_pdfFiles.SelectedItems)
            {
                tmpList.Add(pdfFile);
            }
            viewModel.SelectedPdfFiles = tmpList;
        }

        private void Dg_pdfFiles_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selection is stored before UpdateButtonState runs, so the button state reflects
            // it.
            SendSelectedItemsToViewModel();
            ((PdfFileViewModel)layoutGrid.DataContext).UpdateButtonState();
        }
    }
}
