using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace crosshair_z
{
    /// <summary>
    /// Interaction logic for OverlayWindow.xaml
    /// </summary>
    public partial class OverlayWindow : Window
    {
        static int squareSize = 20;
        static double cellSize = 3;

        public OverlayWindow()
        {
            InitializeComponent();

            // Row and column 0 stay empty and take no space, so table index [i, j] is the cell at
            // grid row i + 1, column j + 1, as in CustomizeView's DrawGrid.
            for (int i = 0; i <= squareSize; i++)
            {
                GridLength size = new GridLength(i == 0 ? 0 : cellSize);
                DisplayGrid.RowDefinitions.Add(new RowDefinition { Height = size });
                DisplayGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = size });
            }

            for (int row = 1; row <= squareSize; row++)
            {
                for (int col = 1; col <= squareSize; col++)
                {
                    Frame cell = new Frame { Background = Brushes.Transparent };
                    Grid.SetRow(cell, row);
                    Grid.SetColumn(cell, col);
                    DisplayGrid.Children.Add(cell);
                }
            }
        }
    }
}
