/*
 * Draws one model checker on the board canvas, showing the red or black images to match the
 * model's color and the crown on the model's crown events. On each model move it maps both tiles
 * to view tiles through the board: with no destination the checker is hidden, otherwise it is
 * placed on the destination's center and, when there is an origin, animated over from there. When
 * that animation completes it plays a click and calls the model's OnMoveComplete.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Checkers.Common;

namespace Checkers.Client
{
	public partial class Checker : UserControl
	{
		public Checker(Board boardView, Common.Checker checkerModel)
		{
			InitializeComponent();
			mBoardView = boardView;
			mCheckerModel = checkerModel;
			// Mouse input passes through the checker to whatever lies beneath it.
			IsHitTestVisible = false;

			// All four images start hidden; only the base for the model's color is shown, and the
			// crown stays hidden until AddCrownEvent.
			mRedBase.Visibility = Visibility.Collapsed;
			mRedCrown.Visibility = Visibility.Collapsed;
			mBlackBase.Visibility = Visibility.Collapsed;
			mBlackCrown.Visibility = Visibility.Collapsed;

			if (mCheckerModel.Color == CheckerColor.Red)
			{
				mBase = mRedBase;
				mCrown = mRedCrown;
			}
			else
			{
				mBase = mBlackBase;
				mCrown = mBlackCrown;
			}

			mBase.Visibility = Visibility.Visible;

			// subscribe to model events
			mCheckerModel.MoveEvent += new Common.Checker.MoveEventHandler(this.OnMove);
			mCheckerModel.AddCrownEvent += new EventHandler(OnAddCrownEvent);
			mCheckerModel.RemoveCrownEvent += new EventHandler(OnRemoveCrownEvent);
		}

		private void OnMove(Object sender, Common.Checker.MoveEventArgs e)
		{
			Tile tile1 = mBoardView.TileModelToView(e.Tile1);
			Tile tile2 = mBoardView.TileModelToView(e.Tile2);
			
			// check for remove 
			if (tile2 != null)
			{
				Visibility = Visibility.Visible;
				SetPosition(tile2.Center);

				// if this is a move, animate
				if (tile1 != null)
				{
					// determine distance

					// create a simple animation for movement - we don't need a helper class
					Point start = tile1.Center;
					Point end = tile2.Center;
					// The offset of the old tile from the new one, used as the animation's
					// starting value because the control already sits on the new tile.
					double lenx = start.X - end.X;
					double leny = start.Y - end.Y;
					// Vertical distance counts double: lenx 60 and leny 30 give sqrt(3600 + 3600)
					// ≈ 84.85, which at 480 per second lasts about 176 ms.
					double distance = Math.Sqrt(lenx * lenx + (leny * leny * 4));
					double speed = 480;
					double elapsed = distance * 1000 / speed;
					TimeSpan ts = new TimeSpan(0, 0, 0, 0, (int)elapsed);
					mMoveX.From = lenx;
					mMoveY.From = leny;
					mMoveX.Duration = ts;
					mMoveY.Duration = ts;
					// Removing before adding keeps a single Completed handler, even though this
					// runs on every move.
					mMoveAnimation.Completed -= new EventHandler(this.OnMoveComplete);
					mMoveAnimation.Completed += new EventHandler(this.OnMoveComplete);
					mMoveAnimation.Begin();
				}
			}
			else
			{
				// if there's no destination tile, we're removing the checker from the board
				Visibility = Visibility.Collapsed;
			}
		}

		private void OnMoveComplete(Object sender, EventArgs e)
		{
			App.Instance.MainPage.mJukebox.PlaySound("Click.wma");

			mCheckerModel.OnMoveComplete();
		}

		private void OnAddCrownEvent(Object sender, EventArgs e)
		{
			mCrown.Visibility = Visibility.Visible;
		}

		private void OnRemoveCrownEvent(Object sender, EventArgs e)
		{
			mCrown.Visibility = Visibility.Collapsed;
		}

		public Common.Checker Model
		{
			get
			{
				return mCheckerModel;
			}
		}

		public void SetPosition(Point position)
		{
			this.SetValue(Canvas.LeftProperty, position.X);
			this.SetValue(Canvas.TopProperty, position.Y);
		}

		private Board mBoardView;
		private Common.Checker mCheckerModel;
		private UserControl mBase;		// either red or black checker image
		private UserControl mCrown;		// either red or black crowned checker image
	}
}
