/*
 * A new-game panel with two fade-in animations and one fade-out; each fade-in makes it visible at
 * once, while hiding waits for the fade-out to end.
 */
using System.Windows;
using System.Windows.Controls;

namespace Checkers.Client
{
    public partial class DialogNewGame : UserControl
    {
        public DialogNewGame()
        {
            this.InitializeComponent();

            mFadeOutAnimation.Completed += mFadeOutAnimation_Completed;
        }

        public void ForceFadeIn()
        {
            mForceFadeInAnimation.Begin();
            this.Visibility = Visibility.Visible;
        }

        public void FadeIn()
        {
            mFadeInAnimation.Begin();
            this.Visibility = Visibility.Visible;
        }

        public void FadeOut()
        {
            mFadeOutAnimation.Begin();
        }

        void mFadeOutAnimation_Completed(object sender, System.EventArgs e)
        {
            // This is the only place the panel is collapsed, so FadeOut alone leaves it visible
            // until its animation finishes.
            this.Visibility = Visibility.Collapsed;
        }
    }
}
