/*
 * A user control whose constructor only loads its markup-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Checkers.Client
{
	public partial class ProgressSpinner : UserControl
	{
		public ProgressSpinner()
		{
			InitializeComponent();
		}
	}
}
