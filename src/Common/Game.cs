/*
 * Game model that owns one board and two players, red at index 0 and black at index 1, linked to
 * each other through Next. The constructor gives each checker a start tile but places nothing.
 * Reset clears and places every piece, then starts red's turn. NextPlayer ends the current turn,
 * starts the other side's turn and raises GameOverEvent when that side has no move.
 */
namespace Checkers.Common
{
    using System;

    public class Game
    {
        public delegate void GameOverEventHandler(object sender, GameOverEventArgs e);
        public enum Winner
        {
            Draw = 0,
            Red,
            Black
        }

        public class GameOverEventArgs : EventArgs
        {
            public Winner Winner { get; set; }
        }

        public event GameOverEventHandler GameOverEvent;

        public Game()
        {
            mPlayers[0] = new Player(CheckerColor.Red);
            mPlayers[1] = new Player(CheckerColor.Black);

            mPlayers[0].Next = mPlayers[1];
            mPlayers[1].Next = mPlayers[0];

            SetStartTiles();

            CurrentPlayer = mPlayers[0];
        }

        private void SetStartTiles()
        {
            // Red fills the black squares of rows 0 to 2 and black fills those of rows 5 to 7.
            // Black checker j starts at the point reflection of red checker j; for example, red 4
            // is at (1,1) and black 4 at (6,6).
            GetChecker(0,  0).StartTile = GetTile(0, 0);
            GetChecker(0,  1).StartTile = GetTile(2, 0);
            GetChecker(0,  2).StartTile = GetTile(4, 0);
            GetChecker(0,  3).StartTile = GetTile(6, 0);

            GetChecker(0,  4).StartTile = GetTile(1, 1);
            GetChecker(0,  5).StartTile = GetTile(3, 1);
            GetChecker(0,  6).StartTile = GetTile(5, 1);
            GetChecker(0,  7).StartTile = GetTile(7, 1);

            GetChecker(0,  8).StartTile = GetTile(0, 2);
            GetChecker(0,  9).StartTile = GetTile(2, 2);
            GetChecker(0, 10).StartTile = GetTile(4, 2);
            GetChecker(0, 11).StartTile = GetTile(6, 2);

            GetChecker(1,  0).StartTile = GetTile(7, 7);
            GetChecker(1,  1).StartTile = GetTile(5, 7);
            GetChecker(1,  2).StartTile = GetTile(3, 7);
            GetChecker(1,  3).StartTile = GetTile(1, 7);

            GetChecker(1,  4).StartTile = GetTile(6, 6);
            GetChecker(1,  5).StartTile = GetTile(4, 6);
            GetChecker(1,  6).StartTile = GetTile(2, 6);
            GetChecker(1,  7).StartTile = GetTile(0, 6);

            GetChecker(1,  8).StartTile = GetTile(7, 5);
            GetChecker(1,  9).StartTile = GetTile(5, 5);
            GetChecker(1, 10).StartTile = GetTile(3, 5);
            GetChecker(1, 11).StartTile = GetTile(1, 5);
        }

        public Board Board
        {
            get { return mBoard; }
        }

        public Player CurrentPlayer { get; set; }

        public Player GetPlayer(int n)
        {
            // Only indices 0 and 1 exist; anything else gives null, which GetChecker passes on.
            if ((n < 0) || (n >= 2))
            {
                return null;
            }

            return mPlayers[n];
        }

        public Tile GetTile(int x, int y)
        {
            return mBoard.GetTile(x, y);
        }

        public Checker GetChecker(int playerIndex, int checkerIndex)
        {
            Player player = GetPlayer(playerIndex);

            if (player == null)
            {
                return null;
            }

            return player.GetChecker(checkerIndex);
        }

        public void Reset()
        {
            // Every piece of both sides is taken off the board before any is set up again, so a
            // start tile still occupied from the last game is emptied first.
            foreach (Player player in mPlayers)
            {
                player.RemovePieces();
            }

            foreach (Player player in mPlayers)
            {
                player.Reset();
            }

            CurrentPlayer = mPlayers[0];
            // Starting the turn builds red's move list and raises its ReadyToMoveEvent when moves
            // exist.
            CurrentPlayer.StartTurn();
        }

        public void NextPlayer()
        {
            CurrentPlayer.EndTurn();
            CurrentPlayer = CurrentPlayer.Next;
            CurrentPlayer.StartTurn();

            // If the current player can't move then the game is over.
            //
            if (CurrentPlayer.MoveList.Count == 0)
            {
                // Nothing is raised without a handler. No ReadyToMoveEvent comes either, because
                // StartTurn skips it for an empty list.
                if (GameOverEvent != null)
                {
                    GameOverEventArgs args = new GameOverEventArgs();

                    // The stuck side loses, so a red player with no moves makes Black the winner.
                    if (CurrentPlayer.Color == CheckerColor.Red)
                    {
                        args.Winner = Winner.Black;
                    }
                    else
                    {
                        args.Winner = Winner.Red;
                    }

                    GameOverEvent(this, args);
                }
            }
        }

        private Board mBoard = new Board();
        private Player[] mPlayers = new Player[2];
    }
}
