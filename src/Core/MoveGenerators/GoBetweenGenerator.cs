/*
 * Unpromoted it steps one cell straight up or down; promoted it reaches the same seven neighbours
 * as an unpromoted DrunkElephantGenerator.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
	public class GoBetweenGenerator : MoveGenerator
	{
		public GoBetweenGenerator() { }

		/// <summary>
		/// Top and Bottom are fixed directions, so both sides get the same two targets.
		/// </summary>
		public override void GetMoves(Cell pieceTile, bool pieceSide, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			AddCell(pieceTile.Top, pieceSide, standart, directProtect, protect);
			AddCell(pieceTile.Bottom, pieceSide, standart, directProtect, protect);
		}

		public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			// The forward step is Bottom for side true and Top for side false; the literal true
			// and false passed in each branch equal side.
			if(side)
				AddCell(start.Bottom, true, standart, directProtect, protect);
			else
				AddCell(start.Top, false, standart, directProtect, protect);

			AddCell(start.TopLeft, side, standart, directProtect, protect);
			AddCell(start.TopRight, side, standart, directProtect, protect);
			AddCell(start.Left, side, standart, directProtect, protect);
			AddCell(start.Right, side, standart, directProtect, protect);
			AddCell(start.BottomLeft, side, standart, directProtect, protect);
			AddCell(start.BottomRight, side, standart, directProtect, protect);
		}
	}
}
