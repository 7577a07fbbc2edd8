using System.Collections.Generic;
using System.Windows;
using Checkers.Common;

namespace Checkers.Common
{
	// a Move represents a move or jump from tile1 to tile2

	public class MoveList : List<Move>
	{
		// convenient way to specify a move relative to a checker
		public void AddMove(Checker checker, Direction direction)
		{
			Move move = new Move();
			move.Tile1 = checker.GetNextTile(direction, 0);
			move.Tile2 = checker.GetNextTile(direction, 1);
			Add(move);
		}

		// convenient way to specify a jump relative to a checker
		public void AddJump(Checker checker, Direction direction)
		{
			Move move = new Move();
			move.Tile1 = checker.GetNextTile(direction, 0);
			move.Tile2 = checker.GetNextTile(direction, 2);
			move.Jump = checker.GetNextTile(direction, 1);
			Add(move);
		}

		// convenient way to find a move between two tiles
		public Move FindMove(Tile tile1, Tile tile2)
		{
			foreach (Move move in this)
			{
				if (move.Tile1 == tile1 && move.Tile2 == tile2)
				{
				    return move;
				}
			}

			return null;
		}

		// convenient way to find if any move starts with a specific tile
		// e.g. just tell me if this checker can move
		public bool HasStartTile(Tile tile)
		{
			foreach (Move move in this)
			{
				if (move.Tile1 == tile)
				{
					return true;
				}
			}

			return false;
		}

		// convenient way to append moves from another list to this one
		public void Append(MoveList moveList)
		{
			foreach (Move move in moveList)
			{
				Add(move);
			}
		}
	}
}
