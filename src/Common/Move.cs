/*
 * One step: start tile, landing tile and the tile of any jumped checker.
 */
namespace Checkers.Common
{
    public class Move
    {
        public Tile Tile1 { get; set; }
        public Tile Tile2 { get; set; }
        public Tile Jump { get; set; }
    }
}
