/*
 * Models one checker piece with its index, color, king state and current Tile, and reports changes
 * through events. MoveTo keeps the link between Tile and Checker consistent on both sides and
 * raises MoveEvent with the old and new tiles; Capture is a move to no tile. Move and jump queries
 * look one or two tiles away through Tile.GetNextTile. They check NorthEast and NorthWest for
 * every piece and the two south directions only for kings, and GetMoveList and GetJumpList collect
 * the open directions into a MoveList. MoveCompleteEvent is raised only when a caller invokes
 * OnMoveComplete.
 */
using System;
using System.Linq;

namespace Checkers.Common
{
    public class Checker
    {
        public event MoveEventHandler MoveEvent;
        public event EventHandler MoveCompleteEvent;
        public event EventHandler AddCrownEvent;
        public event EventHandler RemoveCrownEvent;

        public int Index { get { return this.mIndex; } }
        private int mIndex;

        public CheckerColor Color { get { return this.mColor; } }
        private CheckerColor mColor;

        public Tile StartTile { get; set; }

        public bool IsKing
        {
            get { return this.mIsKing; }
            set
            {
                // Events fire only on an actual change, so assigning the current value again
                // raises nothing.
                if (value != this.mIsKing)
                {
                    this.mIsKing = value;
                    if (this.IsKing)
                    {
                        if (this.AddCrownEvent != null)
                        {
                            this.AddCrownEvent(this, null);
                        }
                    }
                    else
                    {
                        if (this.RemoveCrownEvent != null)
                        {
                            this.RemoveCrownEvent(this, null);
                        }
                    }
                }
            }
        }
        private bool mIsKing;

        public Tile Tile { get; set; }

        public Checker(int index, CheckerColor color)
        {
            this.mIndex = index;
            this.mColor = color;
        }

        public void MoveTo(Tile tile)
        {
            // The old tile is unlinked first so it no longer refers to this checker after the
            // move.
            if (this.Tile != null)
            {
                this.Tile.Checker = null;
            }

            // The previous tile is saved for the event because Tile is overwritten next; a checker
            // that had no tile reports Tile1 as null.
            Tile from = this.Tile;
            this.Tile = tile;

            if (this.Tile != null)
            {
                this.Tile.Checker = this;
            }

            // Raised after both tiles are updated, so handlers see the new state; a capture
            // reports Tile2 as null.
            if (this.MoveEvent != null)
            {
                MoveEventArgs args = new MoveEventArgs();
                args.Tile1 = from;
                args.Tile2 = tile;
                this.MoveEvent(this, args);
            }
        }

        /// <summary>
        /// MoveTo does not raise MoveCompleteEvent; this separate call does, so the caller decides
        /// when a move counts as finished.
        /// </summary>
        public void OnMoveComplete()
        {
            if (this.MoveCompleteEvent != null)
            {
                this.MoveCompleteEvent(this, null);
            }
        }

        public void Capture()
        {
            // Moving to null unlinks the current tile and leaves Tile null, so GetNextTile then
            // returns null and every move or jump query is false.
            this.MoveTo(null);
        }

        public Tile GetNextTile(Direction direction, int distance)
        {
            if (this.Tile == null)
            {
                return null;
            }
            return this.Tile.GetNextTile(this.Color, direction, distance);
        }

        /// <summary>
        /// Requires a non-null Tile. A king returns false; a red piece at Y 7 or a black piece at Y
        /// 0 returns true, and any other case returns false.
        /// </summary>
        public bool IsGoingToBeCrowned()
        {
            if (this.IsKing)
            {
                return false;
            }

            if (this.Tile.Y == 7 && this.Color == CheckerColor.Red)
            {
                return true;
            }

            if (this.Tile.Y == 0 && this.Color == CheckerColor.Black)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A step is possible only when the adjacent tile exists and is empty.
        /// </summary>
        public bool CanMove(Direction direction)
        {
            bool moveable = false;
            Tile tile = this.GetNextTile(direction, 1);
            if (tile != null)
            {
                if (tile.Checker == null)
                {
                    moveable = true;
                }
            }

            return moveable;
        }

        /// <summary>
        /// Example: an opposing checker one tile away with an empty tile two away allows the jump;
        /// a same-color checker, an occupied landing tile or a null tile blocks it.
        /// </summary>
        public bool CanJump(Direction direction)
        {
            bool jumpable = false;
            Tile tile1 = this.GetNextTile(direction, 1);
            Tile tile2 = this.GetNextTile(direction, 2);
            if (tile1 != null && tile2 != null)
            {
                if (tile1.Checker != null && tile2.Checker == null)
                {
                    if (tile1.Checker.Color != this.Color)
                    {
                        jumpable = true;
                    }
                }
            }

            return jumpable;
        }

        /// <summary>
        /// Returns at the first open direction; the south directions count only for kings.
        /// </summary>
        public bool CanMove()
        {
            if (this.CanMove(Direction.NorthEast))
            {
                return true;
            }
            if (this.CanMove(Direction.NorthWest))
            {
                return true;
            }
            if (this.IsKing)
            {
                if (this.CanMove(Direction.SouthEast))
                {
                    return true;
                }
                if (this.CanMove(Direction.SouthWest))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same direction order and king rule as CanMove, but tests jumps.
        /// </summary>
        public bool CanJump()
        {
            if (this.CanJump(Direction.NorthEast))
            {
                return true;
            }
            if (this.CanJump(Direction.NorthWest))
            {
                return true;
            }
            if (this.IsKing)
            {
                if (this.CanJump(Direction.SouthEast))
                {
                    return true;
                }
                if (this.CanJump(Direction.SouthWest))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns an empty MoveList rather than null when nothing is open; entries are added in
        /// the order NorthEast, NorthWest, SouthEast, SouthWest.
        /// </summary>
        public MoveList GetMoveList()
        {
            MoveList list = new MoveList();

            if (this.CanMove(Direction.NorthEast))
            {
                list.AddMove(this, Direction.NorthEast);
            }
            if (this.CanMove(Direction.NorthWest))
            {
                list.AddMove(this, Direction.NorthWest);
            }
            if (this.IsKing)
            {
                if (this.CanMove(Direction.SouthEast))
                {
                    list.AddMove(this, Direction.SouthEast);
                }
                if (this.CanMove(Direction.SouthWest))
                {
                    list.AddMove(this, Direction.SouthWest);
                }
            }

            return list;
        }

        /// <summary>
        /// Mirrors GetMoveList but uses AddJump; an empty list means no capture from the current
        /// tile.
        /// </summary>
        public MoveList GetJumpList()
        {
            MoveList list = new MoveList();

            if (this.CanJump(Direction.NorthEast))
            {
                list.AddJump(this, Direction.NorthEast);
            }
            if (this.CanJump(Direction.NorthWest))
            {
                list.AddJump(this, Direction.NorthWest);
            }
            if (this.IsKing)
            {
                if (this.CanJump(Direction.SouthEast))
                {
                    list.AddJump(this, Direction.SouthEast);
                }
                if (this.CanJump(Direction.SouthWest))
                {
                    list.AddJump(this, Direction.SouthWest);
                }
            }

            return list;
        }

        public delegate void MoveEventHandler(object sender, MoveEventArgs e);

        /// <summary>
        /// Tile1 is the tile left and Tile2 the tile entered; either can be null.
        /// </summary>
        public class MoveEventArgs : EventArgs
        {
            public Tile Tile1 { get; set; }
            public Tile Tile2 { get; set; }
        }
    }
}
