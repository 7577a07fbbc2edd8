/*
 * Wires the title screen, new-game dialog, in-game menu, play-again panel and board into one
 * screen flow. Start on the title screen opens the new-game dialog, whose OK begins a game and
 * whose Cancel resumes a board paused by the menu's New Game. On game over the winner message is
 * set, the mask and play-again panel are shown, and the menu is disabled. Yes restarts with the
 * dialog's last choices, and No resets the board and returns to the title.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Checkers.Common;

namespace Checkers.Client
{
	public partial class MainPage : UserControl
	{
		public MainPage()
		{
			InitializeComponent();

			// A radius of 0 gives square corners.
			mClip.RadiusX = 0;		// curved corners of clipping mask
			mClip.RadiusY = 0;		// curved corners of clipping mask

			// subscribe to events
			mTitleScreen.mStart.Click += new RoutedEventHandler(TitleScreenStart_Click);
			mTitleScreen.mCredits.Click += new RoutedEventHandler(TitleScreenCredits_Click);
			mPlayAgain.mYesButton.Click += new RoutedEventHandler(PlayAgainYes_Click);
			mPlayAgain.mNoButton.Click += new RoutedEventHandler(PlayAgainNo_Click);
			// Game-over comes from the board's game model, not from the board control itself.
			mBoard.GameModel.GameOverEvent += new Game.GameOverEventHandler(Board_GameOverEvent);
			mGameMenu.mNewGame.Click += new RoutedEventHandler(GameMenuNewGame_Click);
			mGameMenu.mQuit.Click += new RoutedEventHandler(GameMenuQuit_Click);
			mNewGame.mOkButton.Click += new RoutedEventHandler(NewGameOkButton_Click);
			mNewGame.mCancelButton.Click += new RoutedEventHandler(NewGameCancelButton_Click);
		}

		private void TitleScreenStart_Click(object sender, RoutedEventArgs e)
		{
			mNewGame.ForceFadeIn();
			mTitleScreen.FadeOut();
		}

		/// <summary>
		/// Disables the menu and shows the mask first, then re-enables both only when the
		/// play-again panel is hidden. Callers therefore set the panel's visibility before calling
		/// this.
		/// </summary>
		private void UpdateButtons()
		{
			// disable in-game menu buttons
			mGameMenu.mNewGame.IsEnabled = false;
			mGameMenu.mQuit.IsEnabled = false;
			mBoardMask.Visibility = Visibility.Visible;

			// if end-game dialog is showing, nothing left to do
			if (mPlayAgain.Visibility == Visibility.Visible)
			{
				return;
			}

			// enable in-game menu buttons
			mGameMenu.mNewGame.IsEnabled = true;
			mGameMenu.mQuit.IsEnabled = true;
			mBoardMask.Visibility = Visibility.Collapsed;
		}

		private void TitleScreenCredits_Click(object sender, RoutedEventArgs e)
		{
			mCredits.FadeIn();
		}

		private void GameMenuNewGame_Click(object sender, RoutedEventArgs e)
		{
			mBoard.Pause();
			mNewGame.FadeIn();
		}

		private void GameMenuQuit_Click(object sender, RoutedEventArgs e)
		{
			mBoard.Reset();
			mTitleScreen.FadeIn();
		}

		private void NewGameOkButton_Click(object sender, RoutedEventArgs e)
		{
			OnBeginGame();
			mNewGame.FadeOut();
		}

		private void NewGameCancelButton_Click(object sender, RoutedEventArgs e)
		{
			mBoard.Resume();
			mNewGame.FadeOut();
		}

		private void Board_GameOverEvent(Object sender, Game.GameOverEventArgs eventArgs)
		{
			// Any winner other than Red or Black is reported as a draw.
			if (eventArgs.Winner == Game.Winner.Red)
			{
				mPlayAgain.mMessage.Text = "Red player wins!";
			}
			else if (eventArgs.Winner == Game.Winner.Black)
			{
				mPlayAgain.mMessage.Text = "Black player wins!";
			}
			else
			{
				mPlayAgain.mMessage.Text = "It's a draw!";
			}

			// deselect any selected tile, as we'll allow interaction with the play again menu
			mBoard.DeselectTiles();

			// show modal masking control over board
			mBoardMask.Visibility = Visibility.Visible;

			// show game over menu, which is actually defined in this (MainPage.xaml) control
			mPlayAgain.Visibility = Visibility.Visible;
		
			UpdateButtons();
		}

		private void PlayAgainYes_Click(object sender, RoutedEventArgs e)
		{
			// Hiding the panel first lets UpdateButtons re-enable the menu.
			mPlayAgain.Visibility = Visibility.Collapsed;
			UpdateButtons();
			OnBeginGame();
		}

		private void PlayAgainNo_Click(object sender, RoutedEventArgs e)
		{
			mPlayAgain.Visibility = Visibility.Collapsed;
			UpdateButtons();
			mBoard.Reset();
			mTitleScreen.FadeIn();
		}

		private void OnBeginGame()
		{
			// These are read from the dialog even on Play Again, so they reuse the last choices
			// made there.
			bool redComputer = mNewGame.mRedComputer.IsChecked.Value;
			bool blackComputer = mNewGame.mBlackComputer.IsChecked.Value;
			mBoard.BeginGame(redComputer, blackComputer);
		}
	}
}
