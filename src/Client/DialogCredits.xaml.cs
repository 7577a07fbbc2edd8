using System.Windows;
using System.Windows.Controls;

namespace Checkers.Client
{
    public partial class DialogCredits : UserControl
    {
        public DialogCredits()
        {
            this.InitializeComponent();

            this.mTitle.Text = App.Product;
            this.mProduct.Text = App.Product;
            this.mVersion.Text = App.Version;
            this.mCopyright.Text = App.Copyright;

            mFadeOutAnimation.Completed += mFadeOutAnimation_Completed;
            mOkButton.Click += mOkButton_Click;
        }

        public void FadeIn()
        {
            mFadeInAnimation.Begin();
            this.Visibility = Visibility.Visible;
        }

        private void mOkButton_Click(object sender, RoutedEventArgs e)
        {
            mFadeOutAnimation.Begin();
        }

        void mFadeOutAnimation_Completed(object sender, System.EventArgs e)
        {
            // The panel is collapsed only after the fade-out ends, so the animation stays visible
            // while it plays.
            this.Visibility = Visibility.Collapsed;
        }
    }
}
