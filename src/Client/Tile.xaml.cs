/*
 * Square view bound to one model tile. It shows the red or black base according to the tile's
 * color, lights a highlight while hovered and forwards left clicks to the owning board. Select1
 * and Select2 each stop the other's animation, so at most one of them plays.
 */
namespace Checkers.Client
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using Checkers.Common;

    public partial class Tile : UserControl
    {
        public Tile(Board boardView, Common.Tile tileModel)
        {
            InitializeComponent();

            mBoardView = boardView;
            mTileModel = tileModel;

            if (mTileModel.Color == TileColor.Red)
            {
                mRedBase.Visibility = Visibility.Visible;
            }
            else
            {
                mBlackBase.Visibility = Visibility.Visible;
            }

            MouseEnter += new MouseEventHandler(Tile_MouseEnter);
            MouseLeave += new MouseEventHandler(Tile_MouseLeave);
            MouseLeftButtonDown += new MouseButtonEventHandler(Tile_MouseLeftButtonDown);
        }

        public Point Center
        {
            get
            {
                // Projects the grid onto a diamond. w is about 35.36 and h about 17.68, so (0,0)
                // maps to about (-247.5, 0), (7,7) to (247.5, 0), (7,0) to (0, 123.7) and (0,7) to
                // (0, -123.7).
                double w = 50.0 * Math.Sqrt(2) / 2.0;
                double h = 50.0 * Math.Sqrt(2) / 4.0;
                double x = X;
                double y = Y;

                return new Point((x + y) * w - (7 * w), (x - y) * h);
            }
        }

        private void Tile_MouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
        {
            mBoardView.OnTileClicked(this);
        }

        public void Select1()
        {
            mSelectAnimation2.Stop();
            mSelectAnimation1.Begin();
        }

        public void Select2()
        {
            mSelectAnimation1.Stop();
            mSelectAnimation2.Begin();
        }

        /// <summary>
        /// Stops both animations; Board.DeselectTiles relies on this to clear every highlight.
        /// </summary>
        public void Deselect()
        {
            mSelectAnimation1.Stop();
            mSelectAnimation2.Stop();
        }

        private void Tile_MouseEnter(Object sender, MouseEventArgs e)
        {
            mHilight.Opacity = 1;
        }

        private void Tile_MouseLeave(Object sender, MouseEventArgs e)
        {
            mHilight.Opacity = 0;
        }

        public int X
        {
            get { return mTileModel.X; }
        }

        public int Y
        {
            get { return mTileModel.Y; }
        }

        public Common.Tile Model
        {
            get { return mTileModel; }
        }

        private Board mBoardView;
        private Common.Tile mTileModel;
    }
}
