/*
 * Builds a crosshair editor in code: a row of buttons, a ten-colour palette with a sliding marker,
 * and a 20 by 20 grid of Frame cells painted with the mouse. Each cell holds its own state in Tag
 * (true when painted) and in its Background brush. CanvasLayout keeps a separate 0/1 copy, which
 * only SetCrosshairCanvasLayout writes from the Tags. gridInitializer must run after
 * InitializeComponent, because the other grid methods reach cells through colouringRectangles.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace crosshair_z.MVVM.View
{
    public partial class CustomizeView : UserControl
    {
        /// <summary>
        /// Static because the field initializers below use it to size arrays, and instance
        /// initializers may not read instance fields; the nested CanvasLayout reads it too.
        /// </summary>
        static int squareSize = 20;
        /// <summary>
        /// Holds the committed pattern, indexed [column, row]: 1 marks a cell saved by
        /// SetCrosshairCanvasLayout.
        /// </summary>
        CanvasLayout canvasLayout = new CanvasLayout(squareSize);
        /// <summary>
        /// Only the outer array exists until gridInitializer allocates and fills the inner arrays.
        /// </summary>
        System.Windows.Controls.Frame[][] colouringRectangles = new System.Windows.Controls.Frame[squareSize][];
        /// <summary>
        /// Painted cells get this instance itself, which is how ColourChange finds them by brush
        /// identity.
        /// </summary>
        System.Windows.Media.SolidColorBrush selectedColour = new SolidColorBrush(Colors.White);
        System.Windows.Media.SolidColorBrush unselectedColour = Brushes.Transparent;

        /// <summary>
        /// Assigned in InitializeComponent, so they are null until it runs.
        /// </summary>
        internal System.Windows.Controls.Button SetButton;
        internal System.Windows.Controls.Button Clear;
        internal System.Windows.Controls.Button ResetButton;
        internal System.Windows.Controls.Button SaveButton;
        internal System.Windows.Controls.Frame SelectedColour;
        internal System.Windows.Controls.Grid DrawGrid;

        /// <summary>
        /// The palette is a single-cell grid where swatch i sits at left margin i * 40, so the
        /// tenth starts at 360. The marker is added last so it draws on top, and it is not
        /// hit-testable, so clicks reach the swatch beneath it. Every cell starts with Tag false,
        /// which the (bool) casts rely on.
        /// </summary>
        private void InitializeComponent()
        {
            StackPanel root = new StackPanel { Orientation = Orientation.Vertical, Margin = new Thickness(10) };

            StackPanel buttonPanel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 0, 0, 10) };

            SetButton = new System.Windows.Controls.Button { Content = "Set", Width = 80, Margin = new Thickness(0, 0, 5, 0) };
            SetButton.Click += SetCrosshair;
            buttonPanel.Children.Add(SetButton);

            Clear = new System.Windows.Controls.Button { Content = "Clear", Width = 80, Margin = new Thickness(0, 0, 5, 0) };
            Clear.Click += ClearCanvas;
            buttonPanel.Children.Add(Clear);

            ResetButton = new System.Windows.Controls.Button { Content = "Reset", Width = 80, Margin = new Thickness(0, 0, 5, 0) };
            ResetButton.Click += ResetCanvas;
            buttonPanel.Children.Add(ResetButton);

            SaveButton = new System.Windows.Controls.Button { Content = "Save", Width = 80 };
            buttonPanel.Children.Add(SaveButton);

            root.Children.Add(buttonPanel);

            Grid palette = new Grid { Height = 36, HorizontalAlignment = HorizontalAlignment.Left, Margin = new Thickness(0, 0, 0, 10) };

            Color[] paletteColours = new Color[]
            {
                Colors.White, Colors.Red, Colors.Lime, Colors.Blue, Colors.Yellow,
                Colors.Cyan, Colors.Magenta, Colors.Orange, Colors.DeepPink, Colors.Gray
            };

            for (int i = 0; i < paletteColours.Length; i++)
            {
                System.Windows.Controls.Frame swatch = new System.Windows.Controls.Frame
                {
                    Width = 36,
                    Height = 36,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                    Margin = new Thickness(i * 40, 0, 0, 0),
                    Background = new SolidColorBrush(paletteColours[i])
                };
                swatch.MouseLeftButtonDown += ColourChange;
                palette.Children.Add(swatch);
            }

            SelectedColour = new System.Windows.Controls.Frame
            {
                Width = 36,
                Height = 36,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0),
                BorderBrush = Brushes.Gray,
                BorderThickness = new Thickness(3),
                IsHitTestVisible = false,
                Background = new SolidColorBrush(Colors.White)
            };
            palette.Children.Add(SelectedColour);

            root.Children.Add(palette);

            DrawGrid = new Grid { Width = 400, Height = 400, HorizontalAlignment = HorizontalAlignment.Left };

            // Row and column 0 stay empty and take no space; the cells go to rows and columns 1 to 20.
            DrawGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            DrawGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            for (int i = 0; i < squareSize; i++)
            {
                DrawGrid.RowDefinitions.Add(new RowDefinition());
                DrawGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }

            for (int row = 0; row < squareSize; row++)
            {
                for (int col = 0; col < squareSize; col++)
                {
                    System.Windows.Controls.Frame cell = new System.Windows.Controls.Frame { Margin = new Thickness(0.5), Tag = false };
                    Grid.SetRow(cell, row + 1);
                    Grid.SetColumn(cell, col + 1);
                    cell.MouseLeftButtonDown += GridButtonSelect;
                    cell.MouseEnter += GridButtonMouseEnter;
                    cell.MouseRightButtonDown += GridButtonDeselect;
                    DrawGrid.Children.Add(cell);
                }
            }

            root.Children.Add(DrawGrid);

            Content = root;
        }

        /// <summary>
        /// A plain 0/1 matrix of the committed crosshair, kept apart from the cells' Tag flags.
        /// </summary>
        public class CanvasLayout
        {
            public int[,] canvas;

            /// <summary>
            /// The loop sets entries to 0, the value a new int array already holds.
            /// </summary>
            public CanvasLayout(int availableSpace)
            {
                canvas = new int[availableSpace, availableSpace];
                for (int i = 0; i < availableSpace; i++)
                {
                    for (int j = 0; j < availableSpace; j++)
                    {
                        canvas[i, j] = 0;
                    }
                }
            }

            /// <summary>
            /// width counts along the first index and height along the second, so (2, 3, 2, 1)
            /// marks [2,3] and [3,3]. A block past the edge throws IndexOutOfRangeException partway
            /// through, leaving the entries already written set to 1.
            /// </summary>
            public void fillRectangle(int row, int col, int width, int height)
            {
                for (int i = 0; i < width; i++)
                {
                    for (int j = 0; j < height; j++)
                    {
                        canvas[row + i, col + j] = 1;
                    }
                }
            }

            /// <summary>
            /// Mirrors fillRectangle, writing 0 with the same index order and edge behaviour.
            /// </summary>
            public void emptyRectangle(int row, int col, int width, int height)
            {
                for (int i = 0; i < width; i++)
                {
                    for (int j = 0; j < height; j++)
                    {
                        canvas[row + i, col + j] = 0;
                    }
                }
            }

            /// <summary>
            /// Uses squareSize rather than the constructor's size, so the canvas must have been
            /// built with squareSize.
            /// </summary>
            public void emptyCanvas()
            {
                for (int i = 0; i < squareSize; i++)
                {
                    for (int j = 0; j < squareSize; j++)
                    {
                        canvas[i, j] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Must run after InitializeComponent and before any call to getCanvasRectangle; any
        /// non-Frame child would be skipped without advancing counter.
        /// </summary>
        private void gridInitializer()
        {
            for (int i = 0; i < squareSize; i++)
            {
                colouringRectangles[i] = new System.Windows.Controls.Frame[squareSize];
            }

            int counter = 0;

            foreach (UIElement element in DrawGrid.Children)
            {
                if (element is System.Windows.Controls.Frame rectangle)
                {
                    // DrawGrid's cells were added row by row from grid row and column 1, so counter
                    // = (row - 1) * 20 + (col - 1) and this stores the cell under [col - 1][row - 1];
                    // counter 23 (grid row 2, column 4) lands in [3][1]. Every index pair used below
                    // has the grid column first.
                    colouringRectangles[counter % squareSize][counter / squareSize] = rectangle;
                    counter++;
                }
            }
        }

        /// <summary>
        /// Takes the column first, then the row, matching the [col][row] storage.
        /// </summary>
        private System.Windows.Controls.Frame getCanvasRectangle(int col, int row)
        {
            return colouringRectangles[col][row];
        }

        /// <summary>
        /// Changes colours only; Tags and the matrix stay as they are.
        /// </summary>
        private void paintBackground()
        {
            for (int i = 0; i < squareSize; i++)
            {
                for (int j = 0; j < squareSize; j++)
                {
                    getCanvasRectangle(i, j).Background = unselectedColour;
                }
            }
        }

        private void ClearCanvasLayout(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < squareSize; i++)
            {
                for (int j = 0; j < squareSize; j++)
                {
                    // Only cells committed by SetCrosshairCanvasLayout are cleared; painted but
                    // uncommitted cells keep their colour and Tag.
                    if (canvasLayout.canvas[i, j] == 1)
                    {
                        getCanvasRectangle(i, j).Background = unselectedColour;
                        getCanvasRectangle(i, j).Tag = false;
                    }
                }
            }

            canvasLayout.emptyCanvas();
        }
        /// <summary>
        /// Wipes the colour and Tag of every cell, unlike ClearCanvasLayout, which spares
        /// uncommitted strokes.
        /// </summary>
        private void ResetCanvasLayout(object sender, RoutedEventArgs e)
        {
            paintBackground();

            for (int i = 0; i < squareSize; i++)
            {
                for (int j = 0; j < squareSize; j++)
                {
                    getCanvasRectangle(i, j).Tag = false;
                }
            }

            canvasLayout.emptyCanvas();
        }
        /// <summary>
        /// Emptying first means cells erased since the last commit drop out, so the matrix ends as
        /// an exact copy of the Tags.
        /// </summary>
        private void SetCrosshairCanvasLayout(object sender, RoutedEventArgs e)
        {
            canvasLayout.emptyCanvas();

            for (int i = 0; i < squareSize; i++)
            {
                for (int j = 0; j < squareSize; j++)
                {
                    if ((bool)getCanvasRectangle(i, j).Tag)
                    {
                        canvasLayout.fillRectangle(i, j, 1, 1);
                    }
                }
            }
        }
        private void ColourChange(object sender, RoutedEventArgs e)
        {

            // Keeps the outgoing brush so cells painted with it can still be found after
            // selectedColour is replaced.
            SolidColorBrush targetColour = selectedColour;
            selectedColour = new SolidColorBrush(((SolidColorBrush)((System.Windows.Controls.Frame)sender).Background).Color);

            // A fresh transform at 0 means each slide starts from the first swatch. Clicking the
            // fourth swatch animates X from 0 to its Margin.Left of 120 over 0.3 s, and Y stays 0.
            SelectedColour.RenderTransform = new TranslateTransform();

            (SelectedColour.RenderTransform as TranslateTransform).X = 0;
            (SelectedColour.RenderTransform as TranslateTransform).Y = 0;

            // Create animation
            DoubleAnimation animationX = new DoubleAnimation
            {
                From = (SelectedColour.RenderTransform as TranslateTransform).X,
                To = ((System.Windows.Controls.Frame)sender).Margin.Left,
                Duration = new Duration(TimeSpan.FromSeconds(0.3))
            };

            DoubleAnimation animationY = new DoubleAnimation
            {
                From = (SelectedColour.RenderTransform as TranslateTransform).Y,
                To = ((System.Windows.Controls.Frame)sender).Margin.Top,
                Duration = new Duration(TimeSpan.FromSeconds(0.3))
            };

            (SelectedColour.RenderTransform as TranslateTransform).BeginAnimation(TranslateTransform.XProperty, animationX);
            (SelectedColour.RenderTransform as TranslateTransform).BeginAnimation(TranslateTransform.YProperty, animationY);


            SelectedColour.Background = new SolidColorBrush(((SolidColorBrush)((System.Windows.Controls.Frame)sender).Background).Color);

            for (int i = 0; i < squareSize; i++)
            {
                for (int j = 0; j < squareSize; j++)
                {
                    // Equals on a WPF brush compares instances, so only committed cells holding
                    // the exact previous selectedColour object switch; cells painted in an earlier
                    // colour keep theirs.
                    if ((canvasLayout.canvas[i, j] == 1) && (getCanvasRectangle(i, j).Background.Equals(targetColour)))
                    {
                        getCanvasRectangle(i, j).Background = selectedColour;
                    }
                }
            }
        }

        /// <summary>
        /// Enables drag painting. If both buttons are held, the right-button branch runs second and
        /// the cell ends erased.
        /// </summary>
        private void GridButtonMouseEnterTag(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (System.Windows.Input.Mouse.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                ((System.Windows.Controls.Frame)sender).Background = selectedColour;
                ((System.Windows.Controls.Frame)sender).Tag = true;

            }

            if (System.Windows.Input.Mouse.RightButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                ((System.Windows.Controls.Frame)sender).Background = unselectedColour;
                ((System.Windows.Controls.Frame)sender).Tag = false;
            }
        }

        private void GridButtonSelectTag(object sender, RoutedEventArgs e)
        {
            ((System.Windows.Controls.Frame)sender).Background = selectedColour;
            ((System.Windows.Controls.Frame)sender).Tag = true;
        }

        /// <summary>
        /// The matrix keeps its value for this cell until the next commit or clear.
        /// </summary>
        private void GridButtonDeselect(object sender, RoutedEventArgs e) 
        {
            ((System.Windows.Controls.Frame)sender).Background = unselectedColour;
            ((System.Windows.Controls.Frame)sender).Tag = false;
        }
    }
}
