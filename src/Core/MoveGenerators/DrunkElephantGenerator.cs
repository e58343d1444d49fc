/*
 * A single-step piece that reaches seven neighbours unpromoted and all eight when promoted.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
	public class DrunkElephantGenerator : MoveGenerator
	{
		public DrunkElephantGenerator() { }

		public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			// The one forward orthogonal is Bottom for side true and Top for side false, so the
			// only neighbour left out is straight back.
			if(side)
				AddCell(start.Bottom, side, standart, directProtect, protect);
			else
				AddCell(start.Top, side, standart, directProtect, protect);

			AddCell(start.TopLeft, side, standart, directProtect, protect);
			AddCell(start.TopRight, side, standart, directProtect, protect);
			AddCell(start.Left, side, standart, directProtect, protect);
			AddCell(start.Right, side, standart, directProtect, protect);
			AddCell(start.BottomLeft, side, standart, directProtect, protect);
			AddCell(start.BottomRight, side, standart, directProtect, protect);
		}

		/// <summary>
		/// Visits every AdjCells slot, including null ones, which AddCell turns into Border without
		/// adding anything.
		/// </summary>
		public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			foreach(var next in start.AdjCells)
				AddCell(next, side, standart, directProtect, protect);
		}
	}
}
