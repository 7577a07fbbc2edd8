/*
 * Code-behind for a dialog control; its constructor only loads the layout defined in XAML.
 */
namespace Checkers.Client
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    public partial class DialogGameMenu : UserControl
    {
        public DialogGameMenu()
        {
            InitializeComponent();
        }
   }
}
