using System.Windows;
using System.Windows.Media;

namespace crosshair_z
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The drawn design, indexed [row, column]. A value of 1 marks a painted cell. These tables
        /// are static so that the design survives a new CustomizeView.
        /// </summary>
        public static int[,] SelectionTable = new int[20, 20];
        /// <summary>
        /// The brush of each cell, indexed like SelectionTable.
        /// </summary>
        public static Brush[,] ColourIndex = new Brush[20, 20];
        /// <summary>
        /// The current colour. White is the first swatch, which SelectedColour also starts with.
        /// </summary>
        public static Brush color = Brushes.White;
        /// <summary>
        /// The crosshair on screen, which Set draws on and Reset reads from.
        /// </summary>
        public static OverlayWindow overlay;

        public MainWindow()
        {
            InitializeComponent();

            overlay = new OverlayWindow();
            overlay.Show();
        }
    }
}
