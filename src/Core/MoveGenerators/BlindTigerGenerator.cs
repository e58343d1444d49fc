/*
 * A step-only piece whose promotion adds line moves; both methods call AddCell for each neighbour,
 * so edges drop out and own pieces land in directProtect.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
	public class BlindTigerGenerator : MoveGenerator
	{
		public BlindTigerGenerator() { }

		/// <summary>
		/// Seven single steps: left, right, the four diagonals, and one orthogonal.
		/// </summary>
		public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			AddCell(start.Left, side, standart, directProtect, protect);
			AddCell(start.Right, side, standart, directProtect, protect);
			AddCell(start.TopLeft, side, standart, directProtect, protect);
			AddCell(start.TopRight, side, standart, directProtect, protect);
			AddCell(start.BottomLeft, side, standart, directProtect, protect);
			AddCell(start.BottomRight, side, standart, directProtect, protect);

			// The orthogonal step is Top for side true and Bottom for side false, which is the
			// reverse of FillFront's direction, so the cell straight ahead in FillFront's sense is
			// not included.
			if(side)
				AddCell(start.Top, side, standart, directProtect, protect);
			else
				AddCell(start.Bottom, side, standart, directProtect, protect);
		}

		/// <summary>
		/// Promoted: full lines forward and back, plus one step in each of the six remaining
		/// directions.
		/// </summary>
		public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			FillFront(start, side, standart, directProtect, protect);
			FillBack(start, side, standart, directProtect, protect);

			AddCell(start.TopLeft, side, standart, directProtect, protect);
			AddCell(start.Left, side, standart, directProtect, protect);
			AddCell(start.BottomLeft, side, standart, directProtect, protect);

			AddCell(start.TopRight, side, standart, directProtect, protect);
			AddCell(start.Right, side, standart, directProtect, protect);
			AddCell(start.BottomRight, side, standart, directProtect, protect);
		}
	}
}
