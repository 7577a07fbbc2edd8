/*
 * One side's 12 checkers and its current list of legal moves. StartTurn fills the list, offering
 * only jumps whenever any checker can jump, and raises ReadyToMoveEvent if the list is non-empty.
 * ApplyMove moves a checker and, after a capture, replaces the list with that checker's further
 * jumps. The checker's completion callback then crowns it if due, raises MoveCompleteEvent and,
 * when jumps remain, raises ReadyToMoveEvent again.
 */
namespace Checkers.Common
{
    using System;

    public class Player
    {
        public event EventHandler ReadyToMoveEvent;
        public event EventHandler MoveCompleteEvent;

        public Player(CheckerColor color)
        {
            mColor = color;

            for (int i = 0; i < 12; i++)
            {
                mCheckers[i] = new Checker(i, color);
            }
        }

        public Player Next { get; set; }

        public Checker GetChecker(int n)
        {
            if ((n < 0) || (n >= 12))
            {
                return null;
            }

            return mCheckers[n];
        }

        public CheckerColor Color
        {
            get { return mColor; }
        }

        public bool IsRobot { get; set; }

        public MoveList MoveList
        {
            get { return mMoveList; }
        }

        public void StartTurn()
        {
            mMoveList.Clear();

            // Captures are compulsory: plain moves are gathered only when no checker can jump.
            if (CanJump())
            {
                foreach (Checker checker in mCheckers)
                {
                    mMoveList.Append(checker.GetJumpList());
                }
            }
            else
            {
                foreach (Checker checker in mCheckers)
                {
                    mMoveList.Append(checker.GetMoveList());
                }
            }

            // An empty list raises nothing; Game.NextPlayer reads the count to detect a blocked
            // side.
            if (mMoveList.Count > 0)
            {
                if (ReadyToMoveEvent != null)
                {
                    ReadyToMoveEvent(this, null);
                }
            }
        }

        public void EndTurn()
        {
            mMoveList.Clear();
        }

        public void Reset()
        {
            mMoveList.Clear();
            SetupPieces();
        }

        public void ApplyMove(Move move)
        {
            // Clearing first means that a plain move, or a jump that will crown, leaves the list
            // empty, which tells the board's completion handler to pass the turn.
            mMoveList.Clear();
            Checker checker = move.Tile1.Checker;

            // Subscribed before MoveTo so that the completion is caught; OnMoveComplete
            // unsubscribes, so each move is handled once.
            checker.MoveCompleteEvent += OnMoveComplete;
            checker.MoveTo(move.Tile2);

            if (move.Jump != null)
            {
                move.Jump.Checker.Capture();

                // A jump that will crown ends the chain; otherwise the same checker's further
                // jumps become the next list.
                if (!checker.IsGoingToBeCrowned())
                {
                    mMoveList = checker.GetJumpList();
                }
            }
        }

        private void OnMoveComplete(object sender, EventArgs e)
        {
            Checker checker = (Checker)sender;

            checker.MoveCompleteEvent -= OnMoveComplete;

            if (checker.IsGoingToBeCrowned())
            {
                checker.IsKing = true;
            }

            // MoveCompleteEvent comes first. With an empty list the board passes the turn there,
            // and the check below then finds nothing to continue.
            if (MoveCompleteEvent != null)
            {
                MoveCompleteEvent(this, null);
            }

            if (mMoveList.Count > 0)
            {
                if (ReadyToMoveEvent != null)
                {
                    ReadyToMoveEvent(this, null);
                }
            }
        }

        /// <summary>
        /// Scans every checker without stopping early and reports whether any can jump.
        /// </summary>
        public bool CanJump()
        {
            bool jump = false;

            foreach (Checker checker in mCheckers)
            {
                if (checker.Color == Color)
                {
                    if (checker.CanJump())
                    {
                        jump = true;
                    }
                }
            }

            return jump;
        }

        public bool CanMove()
        {
            bool move = false;

            foreach (Checker checker in mCheckers)
            {
                if (checker.Color == Color)
                {
                    if (checker.CanMove())
                    {
                        move = true;
                    }
                }
            }

            return move;
        }

        // Takes all of this player's checkers off the board.
        public void RemovePieces()
        {
            foreach (Checker checker in mCheckers)
            {
                checker.MoveTo(null);
            }
        }

        // Sets this players checkers to their start positions.
        public void SetupPieces()
        {
            foreach (Checker checker in mCheckers)
            {
                // Kings are demoted before placement so that a new game starts with plain pieces.
                checker.IsKing = false;
                checker.MoveTo(checker.StartTile);
            }
        }

        private CheckerColor mColor;
        private Checker[] mCheckers = new Checker[12];
        private MoveList mMoveList = new MoveList();
    }
}
