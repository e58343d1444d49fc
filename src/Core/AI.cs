/*
 * Sorts the given moves in place by Weight, highest first, then returns the top move if any
 * destination is occupied, otherwise a random one.
 */
using System.Collections.Generic;
namespace Core
{
	public class AI
	{
		public static Move FindBestMove(bool side, List<Move> possibleMoves) {
			possibleMoves.Sort(
				(a,b) => {
                    return b.Weight.CompareTo(a.Weight);
				});
			bool possibleKill = false;

			foreach(Move m in possibleMoves) {
			if(m.Dest.Piece != null){
				possibleKill = true;
				break;
			}
			}
			if(possibleKill) {
			return possibleMoves[0];
			}
			else {
			// The int overload of Range excludes its upper bound, so any index from 0 to Count-1
			// can be picked.
			return possibleMoves[UnityEngine.Random.Range(0, possibleMoves.Count)];
			}
		}
	}
}
