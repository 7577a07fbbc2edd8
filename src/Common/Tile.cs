/*
 * Model square with a fixed board, color and coordinates, plus a settable occupant. GetNextTile
 * forwards to its board with itself as the origin, and Player.ApplyMove reads Checker to find the
 * moving and captured pieces.
 */
namespace Checkers.Common
{
    public class Tile
    {
        public Tile(Board board, TileColor color, int x, int y)
        {
            mBoard = board;
            mColor = color;
            mX = x;
            mY = y;
        }

        public Tile GetNextTile(CheckerColor color, Direction direction, int distance)
        {
            return Board.GetNextTile(this, color, direction, distance);
        }

        public Board Board
        {
            get { return mBoard; }
        }

        public TileColor Color
        {
            get { return mColor; }
        }

        public int X
        {
            get { return mX; }
        }

        public int Y
        {
            get { return mY; }
        }

        public Checker Checker { get; set; }

        private Board mBoard;
        private TileColor mColor;
        private int mX;
        private int mY;
    }
}
