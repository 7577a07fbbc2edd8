/*
 * Board view that builds an 8 by 8 grid of tile controls and 24 checker controls from one game
 * model and drives turns from the model's player events. A human turn runs through OnTileClicked
 * and the SelectTiles highlighting. A robot turn waits on a one-shot timer whose callback is
 * posted back to the captured UI context, then applies a random legal move. When a move completes
 * with no follow-up jumps, OnMoveComplete hands the turn to the other player.
 */
namespace Checkers.Client
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Threading;
    using System.Threading;

    // Board
    //   StackPanels
    //     Tiles
    //
    //   Canvas
    //     Checkers
    //
    public partial class Board : UserControl
    {
        public Board()
        {
            InitializeComponent();

            // Captured first, on the constructing UI thread, so that timer callbacks from the
            // thread pool can be posted back to it.
            mGuiThread = SynchronizationContext.Current;
            // Created disarmed; StartThinking arms it for a single shot.
            mThinkTimer = new Timer(OnThinkTimer, null, Timeout.Infinite, Timeout.Infinite);

            InitializeTiles();
            InitializeCheckers();

            // Handlers are attached before Reset so that the opening turn's ReadyToMoveEvent
            // reaches OnReadyToMove.
            mGameModel.GetPlayer(0).ReadyToMoveEvent += OnReadyToMove;
            mGameModel.GetPlayer(1).ReadyToMoveEvent += OnReadyToMove;

            mGameModel.GetPlayer(0).MoveCompleteEvent += OnMoveComplete;
            mGameModel.GetPlayer(1).MoveCompleteEvent += OnMoveComplete;

            Reset();
        }

        // Mainlly to avoid the thread errors that occur during redraws
        public SynchronizationContext mGuiThread;

        public bool Paused { get; set; }

        public Common.Game GameModel
        {
            get { return mGameModel; }
        }

        public void DeselectTiles()
        {
            foreach (Tile tile in mTiles)
            {
                tile.Deselect();
            }

            mSelectedTile = null;
        }

        /// <summary>
        /// Maps a model tile to its view by coordinates, and gives null for a null tile or for
        /// coordinates outside 0 to 7.
        /// </summary>
        public Tile TileModelToView(Common.Tile tileModel)
        {
            if (tileModel == null)
            {
                return null;
            }

            int x = tileModel.X;
            int y = tileModel.Y;

            if ((x < 0) || (x >= 8))
            {
                return null;
            }

            if ((y < 0) || (y >= 8))
            {
                return null;
            }

            return mTiles[x, y];
        }

        /// <summary>
        /// Robot turns get no highlights. Every move's start tile plays Select2. A selected start
        /// tile is then switched to Select1, which stops its Select2, and the landing tiles of its
        /// moves play Select2.
        /// </summary>
        private void SelectTiles()
        {
            if (mGameModel.CurrentPlayer.IsRobot)
            {
                return;
            }

            Common.MoveList list = mGameModel.CurrentPlayer.MoveList;

            // Select the starting tiles of all moves.
            foreach (Common.Move move in list)
            {
                Tile tile = TileModelToView(move.Tile1);
                tile.Select2();
            }

            // If the player has selected a tile, list the available moves.
            if (mSelectedTile != null)
            {
                Tile tile1 = TileModelToView(mSelectedTile);
                tile1.Select1();

                foreach (Common.Move move in list)
                {
                    if (move.Tile1 == mSelectedTile)
                    {
                        Tile tile = TileModelToView(move.Tile2);
                        tile.Select2();
                    }
                }
            }
        }

        public void OnTileClicked(Tile tile)
        {
            Common.Player player = mGameModel.CurrentPlayer;
            Common.MoveList list = player.MoveList;
            Common.Tile startTile = mSelectedTile;
            Common.Tile endTile = tile.Model;
            // The lookup pairs the previously selected tile, which may be null, with the clicked
            // one.
            Common.Move move = list.FindMove(startTile, endTile);

            DeselectTiles();

            if (move != null)
            {
                player.ApplyMove(move);

                // Read again through the property because ApplyMove may have replaced the list
                // held in list. A non-empty result holds only the follow-up jumps it set, so the
                // landing tile stays selected and the chain continues from there; highlights are
                // redrawn when ReadyToMoveEvent fires.
                if (player.MoveList.Count > 0)
                {
                    mSelectedTile = tile.Model;
                }
            }
            else
            {
                // A click on a tile that starts no move leaves nothing selected, so only the start
                // tiles are highlighted again.
                if (list.HasStartTile(tile.Model))
                {
                    mSelectedTile = tile.Model;
                }

                SelectTiles();
            }
        }

        private void OnReadyToMove(object sender, EventArgs e)
        {
            if (mGameModel.CurrentPlayer.IsRobot)
            {
                StartThinking();
                return;
            }
            
            SelectTiles();
        }

        private void OnMoveComplete(object sender, EventArgs e)
        {
            // An empty list means no follow-up jump is pending, so the turn passes; NextPlayer may
            // raise GameOverEvent if the next side cannot move.
            if (mGameModel.CurrentPlayer.MoveList.Count == 0)
            {
                mGameModel.NextPlayer();
            }
        }

        private void StartThinking()
        {
            mThinker.Visibility = Visibility.Visible;
            // A due time of 500 ms with a period of 0 fires the callback once.
            mThinkTimer.Change(500, 0);
        }

        /// <summary>
        /// Runs on a thread-pool thread, so it touches no UI element itself.
        /// </summary>
        private void OnThinkTimer(object sender)
        {
            // Use the GUI thread
            //
            mGuiThread.Post(OnThinkTimerDone, null); 
        }

        private void OnThinkTimerDone(object sender)
        {
            // Also, we need to avoid an exception if 
            // we are doing a screen transition (e.g. player is hidden).
            //
            try
            {
                mThinker.Visibility = Visibility.Collapsed;

                if (Paused)
                {
                    return;
                }

                Common.Player player = mGameModel.CurrentPlayer;
                int moveCount = player.MoveList.Count;

                if (moveCount > 0)
                {
                    // Picks a uniformly random index below the count; with 5 moves, Next(5)
                    // returns 0 to 4.
                    int i = mRandom.Next(moveCount);
                    Common.Move move = player.MoveList[i];
                    player.ApplyMove(move);
                }
            }
            catch
            {
            }
        }

        private void InitializeTiles()
        {
            for (int row = 0; row < 8; row++)
            {
                StackPanel panel = new StackPanel();
                panel.Orientation = Orientation.Horizontal;
                // Each new row is inserted at index 0, so row 7 ends up on top and row 0 at the
                // bottom.
                mStackPanel.Children.Insert(0, panel);

                for (int col = 0; col < 8; col++)
                {
                    Common.Tile tileModel = mGameModel.Board.GetTile(col, row);
                    Tile tile = new Tile(this, tileModel);

                    // Indexed [column, row], which matches the model's X and Y as used by
                    // TileModelToView.
                    mTiles[col, row] = tile;
                    panel.Children.Add(tile);
                }
            }
        }
        
        private void InitializeCheckers()
        {
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 12; j++)
                {
                    Common.Checker checkerModel = mGameModel.GetChecker(i, j);
                    Checker checker = new Checker(this, checkerModel);

                    mCheckerCanvas.Children.Add(checker);
                }
            }
        }

        public void Reset()
        {
            // Stopping the timer keeps a pending robot move from the old game from firing.
            mThinkTimer.Change(Timeout.Infinite, Timeout.Infinite);
            Paused = false;
            // Deselecting must come before the model reset. mGameModel.Reset starts the first
            // turn, whose ReadyToMoveEvent draws highlights that a later DeselectTiles would
            // erase.
            DeselectTiles();
            mGameModel.Reset();
        }

        public void Pause()
        {
            Paused = true;
            mThinkTimer.Change(Timeout.Infinite, Timeout.Infinite);
            mThinker.Visibility = Visibility.Collapsed;
        }

        public void Resume()
        {
            if (Paused)
            {
                Paused = false;

                if (mGameModel.CurrentPlayer.IsRobot)
                {
                    // Pause cancelled the robot's pending move, so thinking starts over.
                    StartThinking();
                }
            }
        }

        public void BeginGame(bool robotRed, bool robotBlack)
        {
            // Robot flags are set before Reset so that the opening turn already sees them.
            mGameModel.GetPlayer(0).IsRobot = robotRed;
            mGameModel.GetPlayer(1).IsRobot = robotBlack;

            Reset();
            SelectTiles();
        }

        private Tile[,] mTiles = new Tile[8, 8];
        private Common.Game mGameModel = new Common.Game();
        private Common.Tile mSelectedTile;
        private Random mRandom = new Random();
        private Timer mThinkTimer;
    }
}
