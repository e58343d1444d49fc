/*
 * Unpromoted it steps to the three cells above and the three below, but not sideways; promoted it
 * slides along all four diagonals, the same set as BishopGenerator.GetMoves.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
	public class FerociousLeopardGenerator : MoveGenerator
	{
		public FerociousLeopardGenerator() { }

		/// <summary>
		/// Uses fixed directions, so the set is the same for both sides; side only separates own
		/// pieces from enemies.
		/// </summary>
		public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			AddCell(start.TopLeft, side, standart, directProtect, protect);
			AddCell(start.Top, side, standart, directProtect, protect);
			AddCell(start.TopRight, side, standart, directProtect, protect);

			AddCell(start.BottomLeft, side, standart, directProtect, protect);
			AddCell(start.Bottom, side, standart, directProtect, protect);
			AddCell(start.BottomRight, side, standart, directProtect, protect);
		}

		public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			FillFrontDiagonals(start, side, standart,  directProtect, protect);
			FillBackDiagonals(start, side, standart,  directProtect, protect);
		}
	}
}
