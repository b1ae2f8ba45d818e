/*
 * Lets the user draw a crosshair on a grid of Frame cells and send it to the overlay window. A
 * cell at grid row r and column c is stored at index [r-1, c-1] in two arrays taken from
 * MainWindow: a 0/1 selection table and a brush for each cell. The mouse handlers paint or erase
 * single cells and update both arrays together. The constructor repaints the drawing grid from the
 * arrays, SetCrosshair copies the arrays onto the overlay's DisplayGrid, ResetCanvas copies the
 * overlay back into the arrays and the drawing grid, and ClearCanvas empties both. The current
 * paint brush is held both in MainWindow.color and in a local field, and ColourChange sets both.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace crosshair_z.MVVM.View
{
    /// <summary>
    /// Interaction logic for CustomizeView.xaml
    /// </summary>
    public partial class CustomizeView : UserControl
    {
        /// <summary>
        /// Selection state for each cell: 1 means painted and 0 means empty. Its two lengths set
        /// how many rows and columns every loop below visits.
        /// </summary>
        private int[,] selectionTable = MainWindow.SelectionTable;
        /// <summary>
        /// Brush for each cell, kept in step with selectionTable: wherever a handler sets a cell to
        /// 0, it also stores Brushes.Transparent here.
        /// </summary>
        private Brush[,] colourIndex = MainWindow.ColourIndex;
        /// <summary>
        /// Read once when the view is built, so ColourChange must set this field as well as
        /// MainWindow.color.
        /// </summary>
        private Brush color = MainWindow.color;
        public CustomizeView()
        {
            InitializeComponent();

            gridInitializer();

            paintBackground();

            DrawGrid.Background = new SolidColorBrush(Colors.Transparent);
            // Only frames whose Background is the Brushes.Transparent instance itself are
            // searched, because Brush == compares references. A selected cell whose frame has any
            // other brush at this point is reported in the error box.
            List<Frame> frames = DrawGrid.Children.OfType<Frame>().Where(frame => frame.Background == Brushes.Transparent).OrderBy(frame => Grid.GetRow(frame)).ThenBy(frame => Grid.GetColumn(frame)).ToList();
            for (int i = 0; i < selectionTable.GetLength(0); i++)
            {
                for (int j = 0; j < selectionTable.GetLength(1); j++)
                {
                    if (selectionTable[i, j] == 1)
                    {
                        // Table index [i, j] maps to grid row i+1, column j+1. For example,
                        // selectionTable[0, 2] is matched to the frame at row 1, column 3.
                        Frame drawFrame = frames.FirstOrDefault(frame => Grid.GetRow(frame) == i + 1 && Grid.GetColumn(frame) == j + 1);
                        if (drawFrame != null)
                        {
                            drawFrame.Background = colourIndex[i, j];
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Could not find frame at: [" + (i + 1) + ", " + (j + 1) + "]", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }
        private void GridButtonSelect(object sender, RoutedEventArgs e)
        {
            // The sender must be a Frame; any other sender gives null here and the next line
            // throws.
            var frame = sender as Frame;
            int row = (int)frame.GetValue(Grid.RowProperty);
            int col = (int)frame.GetValue(Grid.ColumnProperty);
            // Grid positions are 1-based while the arrays are 0-based. A Frame in row or column 0
            // would index -1 and throw.
            selectionTable[row - 1, col - 1] = 1;
            colourIndex[row - 1, col - 1] = color;
            frame.Background = color;
        }
        private void GridButtonMouseEnter(object sender, MouseEventArgs e)
        {
            var frame = sender as Frame;
            int row = (int)frame.GetValue(Grid.RowProperty);
            int col = (int)frame.GetValue(Grid.ColumnProperty);
            // Entering a cell with the left button held paints it, and with the right button held
            // erases it. If neither is held, nothing changes. If both are held, the left button
            // wins.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                frame.Background = color;
                selectionTable[row - 1, col - 1] = 1;
                colourIndex[row - 1, col - 1] = color; 
            }
            else if (Mouse.RightButton == MouseButtonState.Pressed)
            {
                frame.Background = Brushes.Transparent;
                selectionTable[row - 1, col - 1] = 0;
                colourIndex[row - 1, col - 1] = Brushes.Transparent;
            }
        }
        private void GridButtonDeselect(object sender, MouseButtonEventArgs e)
        {
            var frame = sender as Frame;
            int row = (int)frame.GetValue(Grid.RowProperty);
            int col = (int)frame.GetValue(Grid.ColumnProperty);
            selectionTable[row - 1, col - 1] = 0;
            colourIndex[row - 1, col - 1] = Brushes.Transparent;
            frame.Background = Brushes.Transparent;
        }

        private void SetCrosshair(object sender, RoutedEventArgs e)
        {
            // The overlay frames are not filtered, so every cell on the overlay is overwritten,
            // whether it is painted or not.
            List<Frame> overlayFrames = MainWindow.overlay.DisplayGrid.Children.OfType<Frame>().OrderBy(frame => Grid.GetRow(frame)).ThenBy(frame => Grid.GetColumn(frame)).ToList();
            for (int i = 0; i < selectionTable.GetLength(0); i++)
            {
                for (int j = 0; j < selectionTable.GetLength(1); j++)
                {
                    if (selectionTable[i, j] == 1)
                    {
                        var overlayFrame = overlayFrames.FirstOrDefault(frame => Grid.GetRow(frame) == i + 1 && Grid.GetColumn(frame) == j + 1);
                        if (overlayFrame != null)
                        {
                            overlayFrame.Background = colourIndex[i, j];
                        }
                        else
                        {
                            // Yes restarts the whole pass from [0, 0]. When that call returns,
                            // this pass carries on from the next cell, so the cells after the
                            // missing one are written a second time. No skips only this cell.
                            if (System.Windows.Forms.MessageBox.Show("Could not find frame at: [" + (i + 1) + ", " + (j + 1) + "], Do you want to retry?", "Error", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Yes)
                            {
                                SetCrosshair(sender, e);
                            }
                        }
                    }
                    else
                    {
                        // Unselected cells are set to transparent on the overlay, so cells erased
                        // since the last apply are cleared there too.
                        var overlayFrame = overlayFrames.FirstOrDefault(frame => Grid.GetRow(frame) == i + 1 && Grid.GetColumn(frame) == j + 1);
                        if (overlayFrame != null)
                        {
                            overlayFrame.Background = Brushes.Transparent;
                        }
                        else
                        {
                            if (System.Windows.Forms.MessageBox.Show("Could not find frame at: [" + (i + 1) + ", " + (j + 1) + "], Do you want to retry?", "Error", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Yes)
                            {
                                SetCrosshair(sender, e);
                            }
                        }
                    }
                }
            }
        }

        private void ClearCanvas(object sender, RoutedEventArgs e)
        {
            // Only painted frames are searched, leaving out transparent and LightGray ones. A cell
            // marked 1 whose frame has one of those brushes is therefore reported as not found.
            List<Frame> frames = DrawGrid.Children.OfType<Frame>().Where(frame => frame.Background != Brushes.Transparent && frame.Background != Brushes.LightGray).OrderBy(frame => Grid.GetRow(frame)).ThenBy(frame => Grid.GetColumn(frame)).ToList();
            for (int i = 0; i < selectionTable.GetLength(0); i++)
            {
                for (int j = 0; j < selectionTable.GetLength(1); j++)
                {
                    if (selectionTable[i, j] == 1)
                    {
                        var drawFrame = frames.FirstOrDefault(frame => Grid.GetRow(frame) == i + 1 && Grid.GetColumn(frame) == j + 1);
                        if (drawFrame != null)
                        {
                            drawFrame.Background = Brushes.Transparent;
                            // Each cell is reset on screen and in both arrays at once. A retry
                            // pass therefore skips cells already cleared and revisits only those
                            // still marked 1.
                            selectionTable[i, j] = 0;
                            colourIndex[i, j] = Brushes.Transparent;
                        }
                        else
                        {
                            if (System.Windows.Forms.MessageBox.Show("Could not find frame at: [" + (i + 1) + ", " + (j + 1) + "], Do you want to retry?", "Error", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Yes)
                            {
                                ClearCanvas(sender, e);
                            }
                        }
                    }
                }
            }
        }

        private void ColourChange(object sender, MouseButtonEventArgs e)
        {
            // The ColourChange in CustomizeView.Layout.cs slides the SelectedColour indicator over the
            // chosen swatch.
            ColourChange(sender, (RoutedEventArgs)e);
            var frame = sender as Frame;
            // Both copies are set: this view's handlers read only the local field, while a
            // CustomizeView built later takes its starting brush from MainWindow.color.
            MainWindow.color = frame.Background;
            color = frame.Background;
            this.SelectedColour.Background = color;
        }

        private void ResetCanvas(object sender, RoutedEventArgs e)
        {
            // Rebuilds the drawing grid and both arrays from what the overlay shows now, so edits
            // not yet sent with SetCrosshair are lost.
            List<Frame> overlayFrames = MainWindow.overlay.DisplayGrid.Children.OfType<Frame>().OrderBy(frame => Grid.GetRow(frame)).ThenBy(frame => Grid.GetColumn(frame)).ToList();
            // LightGray frames are left out, so a cell whose drawing frame is LightGray gets no
            // match and is skipped.
            List<Frame> drawFrames = DrawGrid.Children.OfType<Frame>().Where(frame => frame.Background != Brushes.LightGray).OrderBy(frame => Grid.GetRow(frame)).ThenBy(frame => Grid.GetColumn(frame)).ToList();
            for (int i = 0; i < selectionTable.GetLength(0); i++) 
            {
                for (int j = 0; j < selectionTable.GetLength(1); j++)
                {
                    var drawFrame = drawFrames.FirstOrDefault(frame => Grid.GetRow(frame) == i + 1 && Grid.GetColumn(frame) == j + 1);
                    var overlayFrame = overlayFrames.FirstOrDefault(frame => Grid.GetRow(frame) == i + 1 && Grid.GetColumn(frame) == j + 1);
                    // A cell with no matching frame in either grid is skipped without a message,
                    // and its array entries keep their old values.
                    if(overlayFrame != null && drawFrame != null)
                    {
                        drawFrame.Background = overlayFrame.Background;
                        MainWindow.ColourIndex[i, j] = overlayFrame.Background;
                        // This is a reference comparison: any brush other than the
                        // Brushes.Transparent instance, even another fully transparent
                        // SolidColorBrush, marks the cell as selected.
                        if (overlayFrame.Background != Brushes.Transparent)
                        {
                            MainWindow.SelectionTable[i, j] = 1;
                        }
                        else
                        {
                            MainWindow.SelectionTable[i, j] = 0;
                        }
                    }
                }
            }
        }
    }
}
