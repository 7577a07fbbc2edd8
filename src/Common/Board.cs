/*
 * Model grid of 64 tiles plus the direction arithmetic used to find diagonal neighbours. Squares
 * whose X and Y have equal parity are black, so (0,0) and (7,7) are black and (1,0) is red.
 * GetNextTile steps diagonally from a tile and returns null when it lands off the board.
 */
namespace Checkers.Common
{
    public class Board
    {
        public Board()
        {
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 8; y++)
                {
                    if ((x % 2) == (y % 2))
                    {
                        mTiles[x, y] = new Tile(this, TileColor.Black, x, y);
                    }
                    else
                    {
                        mTiles[x, y] = new Tile(this, TileColor.Red, x, y);
                    }
                }
            }
        }

        public Tile GetTile(int x, int y)
        {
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

        public Tile GetNextTile(Tile tile, CheckerColor color, Direction direction, int distance)
        {
            int xStep;
            int yStep;

            // North raises Y and East raises X.
            switch (direction)
            {
                case Direction.NorthEast:
                    xStep = 1;
                    yStep = 1;
                    break;

                case Direction.NorthWest:
                    xStep = -1;
                    yStep = 1;
                    break;

                case Direction.SouthEast:
                    xStep = 1;
                    yStep = -1;
                    break;

                case Direction.SouthWest:
                    xStep = -1;
                    yStep = -1;
                    break;

                default:
                    return null;
            }

            // Black's steps are negated, so each direction is relative to the side moving. Red at
            // (2,2) going NorthEast by 2 lands on (4,4), while Black lands on (0,0). An unknown
            // color gives null.
            switch (color)
            {
                case CheckerColor.Black:
                    xStep = -xStep;
                    yStep = -yStep;
                    break;

                case CheckerColor.Red:
                    break;

                default:
                    return null;
            }

            int x = tile.X + (xStep * distance);
            int y = tile.Y + (yStep * distance);

            return GetTile(x, y);
        }

        private Tile[,] mTiles = new Tile[8, 8];
    }
}
