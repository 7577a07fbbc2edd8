namespace Checkers.Client
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    public partial class DialogTitleScreen : UserControl
    {
        public DialogTitleScreen()
        {
            InitializeComponent();

            mCopyright.Text = App.Copyright;

            mFadeOutAnimation.Completed += new EventHandler(mFadeOutAnimation_Completed);
        }

        /// <summary>
        /// Visible is set after the animation starts, and opacity begins at 0, so the screen does
        /// not flash at full opacity.
        /// </summary>
        public void FadeIn()
        {
            mFadeInAnimation.Begin();
            Visibility = Visibility.Visible;
        }

        public void FadeOut()
        {
            mFadeOutAnimation.Begin();
        }

        /// <summary>
        /// Collapsing only after the fade ends lets the animation finish and stops the invisible
        /// screen from taking clicks.
        /// </summary>
        private void mFadeOutAnimation_Completed(object sender, EventArgs e)
        {
            Visibility = Visibility.Collapsed;
        }
    }
}
