/*
 * Code-behind for a piece graphic; its constructor only loads the content defined in XAML.
 */
namespace Checkers.Client
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    public partial class CheckerRed : UserControl
    {
        public CheckerRed()
        {
            InitializeComponent();
        }
    }
}
