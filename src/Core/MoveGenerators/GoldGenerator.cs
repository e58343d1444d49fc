/*
 * Unpromoted it steps orthogonally and to the two forward diagonals; promoted it slides along all
 * four orthogonal lines and loses the diagonal steps.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
	public class GoldGenerator : MoveGenerator
	{
		public GoldGenerator() { }

		public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			AddCell(start.Top, side, standart, directProtect, protect);
			AddCell(start.Bottom, side, standart, directProtect, protect);
			AddCell(start.Left, side, standart, directProtect, protect);
			AddCell(start.Right, side, standart, directProtect, protect);
			// Forward diagonals are TopLeft and TopRight for side false, BottomLeft and
			// BottomRight for side true, matching CopperGenerator.
			if(!side)
			{
				AddCell(start.TopLeft, false, standart, directProtect, protect);
				AddCell(start.TopRight, false, standart, directProtect, protect);
			}
			else
			{
				AddCell(start.BottomLeft, true, standart, directProtect, protect);
				AddCell(start.BottomRight, true, standart, directProtect, protect);
			}
		}

		/// <summary>
		/// FillTop, FillBottom, FillLeft and FillRight use fixed directions, so the result does not
		/// depend on which way is forward.
		/// </summary>
		public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			FillTop(start, side, standart, directProtect, protect);
			FillBottom(start, side, standart, directProtect, protect);
			FillLeft(start, side, standart, directProtect, protect);
			FillRight(start, side, standart, directProtect, protect);
		}
	}
}
