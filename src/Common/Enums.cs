/*
 * Color and diagonal direction values used by tiles and checkers.
 */
namespace Checkers.Common
{
    public enum TileColor { Red, Black }

    public enum CheckerColor { Red, Black }

    public enum Direction { NorthEast, NorthWest, SouthWest, SouthEast }
}
