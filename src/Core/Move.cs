/*
 * Scores a move: 0 onto an empty cell; on a capture, the victim's cost, unless Dest has attackers
 * and the mover costs more, in which case minus the mover's cost.
 */
using System.Linq;
namespace Core
{
	public class Move
	{
		public Cell From;
		public Cell Dest;

		public Move(Cell from, Cell dest) {
			From = from;
			Dest = dest;
		}

		public int Weight {
			get {
				if(Dest.Piece != null) {
					if(Dest.Attackers.Count > 0 && From.Piece.GetCost() > Dest.Piece.GetCost()) {
						return -From.Piece.GetCost();
					} else {
						return Dest.Piece.GetCost();
					}
				} else {
					return 0;
				}
			}
		}

	}
}
