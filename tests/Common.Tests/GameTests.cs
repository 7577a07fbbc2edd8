/*
 * Tests the checkers model by playing moves through the same path the board uses. Each test gets a
 * fresh game whose players' move-complete events pass the turn only once the mover has no moves
 * left. That rule lets a capture chain keep the same player on turn. The helpers lay out positions
 * and play moves by tile coordinates. The assertions then check captures, crowning, the end of the
 * game and reset.
 */
namespace Checkers.Common.Tests
{
    using System;
    using Xunit;

    /// <summary>
    /// Drives the model the way src/Client/Board.xaml.cs joins it: the turn passes when a move
    /// completes with no moves left, and a move completes when the checker reports it.
    /// </summary>
    public class GameTests
    {
        public GameTests()
        {
            // Both players share one handler because it always reads the current player, whichever
            // of them raised the event.
            mGame.GetPlayer(0).MoveCompleteEvent += OnMoveComplete;
            mGame.GetPlayer(1).MoveCompleteEvent += OnMoveComplete;
            mGame.GameOverEvent += (sender, e) => mWinner = e.Winner;
            mGame.Reset();
        }

        private void OnMoveComplete(object sender, EventArgs e)
        {
            // After a jump the mover can still hold follow-up jumps, so only an empty list ends
            // the turn.
            if (mGame.CurrentPlayer.MoveList.Count == 0)
            {
                mGame.NextPlayer();
            }
        }

        // Applies one of the current player's moves; the caller completes it.
        private Checker Apply(int x1, int y1, int x2, int y2)
        {
            Move move = mGame.CurrentPlayer.MoveList.FindMove(mGame.GetTile(x1, y1), mGame.GetTile(x2, y2));
            Assert.NotNull(move);
            // The checker is read before the move is applied, while it still sits on the start
            // tile.
            Checker checker = move.Tile1.Checker;
            mGame.CurrentPlayer.ApplyMove(move);
            return checker;
        }

        private Checker Play(int x1, int y1, int x2, int y2)
        {
            Checker checker = Apply(x1, y1, x2, y2);
            // Completing the move is a separate step from applying it; crowning and the turn
            // change wait for it.
            checker.OnMoveComplete();
            return checker;
        }

        // Clears the board, places the listed checkers and starts red's turn again.
        private void Position(params (int player, int index, int x, int y)[] pieces)
        {
            // Only the listed checkers end up on the board, so a position's index picks one
            // checker of that player.
            mGame.GetPlayer(0).RemovePieces();
            mGame.GetPlayer(1).RemovePieces();
            foreach (var piece in pieces)
            {
                mGame.GetChecker(piece.player, piece.index).MoveTo(mGame.GetTile(piece.x, piece.y));
            }
            // Start of turn rebuilds the move list for the new position; without it the list would
            // still describe the old board.
            mGame.CurrentPlayer = mGame.GetPlayer(0);
            mGame.CurrentPlayer.StartTurn();
        }

        private void AssertNewGame()
        {
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 8; y++)
                {
                    Checker checker = mGame.GetTile(x, y).Checker;
                    // Checkers stand only where x and y share parity, never in rows 3 and 4; rows
                    // 0 to 2 are red.
                    if ((x % 2) != (y % 2) || (y > 2 && y < 5))
                    {
                        Assert.Null(checker);
                    }
                    else
                    {
                        Assert.Equal(y <= 2 ? CheckerColor.Red : CheckerColor.Black, checker.Color);
                        Assert.Same(checker.StartTile, checker.Tile);
                        Assert.Same(checker.Tile, mGame.GetTile(x, y));
                        Assert.False(checker.IsKing);
                    }
                }
            }

            Assert.Equal(CheckerColor.Red, mGame.CurrentPlayer.Color);
            // Red's row-2 men at x 0, 2, 4 and 6 have 1, 2, 2 and 2 forward moves, 7 in all.
            Assert.Equal(7, mGame.CurrentPlayer.MoveList.Count);
            Assert.All(mGame.CurrentPlayer.MoveList, move => Assert.Equal(3, move.Tile2.Y));
        }

        [Fact]
        public void NewGameSetsUpBothSidesWithRedToMove()
        {
            AssertNewGame();
        }

        [Fact]
        public void PlainMovePassesTheTurnToBlack()
        {
            Play(2, 2, 3, 3);

            Assert.Null(mGame.GetTile(2, 2).Checker);
            Assert.Equal(CheckerColor.Red, mGame.GetTile(3, 3).Checker.Color);
            Assert.Equal(CheckerColor.Black, mGame.CurrentPlayer.Color);
            // Black's row-5 men at x 1, 3, 5 and 7 likewise have 2, 2, 2 and 1 moves.
            Assert.Equal(7, mGame.CurrentPlayer.MoveList.Count);
            Assert.All(mGame.CurrentPlayer.MoveList, move => Assert.Equal(4, move.Tile2.Y));
        }

        [Fact]
        public void JumpIsMandatoryCapturesAndChains()
        {
            Play(2, 2, 3, 3);
            Play(5, 5, 4, 4);
            Checker jumped = mGame.GetTile(4, 4).Checker;

            // The jump over (4,4) is the only move, so it is mandatory.
            Move jump = Assert.Single(mGame.CurrentPlayer.MoveList);
            Assert.Same(mGame.GetTile(4, 4), jump.Jump);
            Play(3, 3, 5, 5);
            Assert.Null(jumped.Tile);
            Assert.Null(mGame.GetTile(4, 4).Checker);
            Assert.Equal(CheckerColor.Black, mGame.CurrentPlayer.Color);

            // Red at (0,0) can jump twice; red at (6,0) could jump once, but not mid-chain.
            Position((0, 0, 0, 0), (0, 1, 6, 0), (1, 0, 1, 1), (1, 1, 3, 3), (1, 2, 5, 1));
            // Each red checker has one jump: (0,0) over (1,1) and (6,0) over (5,1).
            Assert.Equal(2, mGame.CurrentPlayer.MoveList.Count);
            Play(0, 0, 2, 2);
            Assert.Equal(CheckerColor.Red, mGame.CurrentPlayer.Color);
            // Mid-chain, only the checker that just jumped may move, from (2,2) over (3,3).
            Move next = Assert.Single(mGame.CurrentPlayer.MoveList);
            Assert.Same(mGame.GetTile(2, 2), next.Tile1);
            Assert.Same(mGame.GetTile(4, 4), next.Tile2);
            Play(2, 2, 4, 4);
            Assert.Equal(CheckerColor.Black, mGame.CurrentPlayer.Color);
        }

        [Fact]
        public void ManIsCrownedOnMoveCompletionAndKingMovesBackward()
        {
            Position((0, 0, 2, 6), (1, 0, 5, 5));
            Checker man = Apply(2, 6, 3, 7);
            // Crowning waits for move completion, not for the move itself.
            Assert.False(man.IsKing);
            man.OnMoveComplete();
            Assert.True(man.IsKing);

            Play(5, 5, 4, 4);
            Assert.NotNull(mGame.CurrentPlayer.MoveList.FindMove(mGame.GetTile(3, 7), mGame.GetTile(4, 6)));
            Assert.NotNull(mGame.CurrentPlayer.MoveList.FindMove(mGame.GetTile(3, 7), mGame.GetTile(2, 6)));

            // Once crowned at (5,7) it could jump (6,6), but a jump into the far row ends the turn.
            Position((0, 1, 3, 5), (1, 0, 4, 6), (1, 1, 6, 6));
            // This jump lands on the far row, and black's move right after it shows the chain
            // ended there.
            Checker jumper = Play(3, 5, 5, 7);
            Assert.True(jumper.IsKing);
            Assert.Equal(CheckerColor.Black, mGame.CurrentPlayer.Color);
        }

        [Fact]
        public void GameIsOverWhenTheNextPlayerCannotMove()
        {
            Position((0, 0, 2, 2), (1, 0, 3, 3));
            // The jump takes black's last checker, so the winner is Red.
            Play(2, 2, 4, 4);

            Assert.Equal(Game.Winner.Red, mWinner);
        }

        [Fact]
        public void ResetMidGamePutsEveryCheckerBackUncrowned()
        {
            // Each side is crowned on one of the other side's start tiles.
            Position((0, 0, 2, 6), (1, 0, 1, 1));
            Play(2, 6, 3, 7);
            Play(1, 1, 0, 0);
            Assert.True(mGame.GetTile(0, 0).Checker.IsKing);

            mGame.Reset();

            AssertNewGame();
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so no game is shared between tests.
        /// </summary>
        private Game mGame = new Game();
        /// <summary>
        /// Stays null until the game-over event fires.
        /// </summary>
        private Game.Winner? mWinner;
    }
}
