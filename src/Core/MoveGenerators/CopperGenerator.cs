/*
 * Steps one cell up or down and diagonally forward; when promoted it slides along the row and
 * keeps its single steps up and down.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
	public class CopperGenerator : MoveGenerator
	{
		public CopperGenerator() { }

		public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			AddCell(start.Top, side, standart, directProtect, protect);
			AddCell(start.Bottom, side, standart, directProtect, protect);

			// Forward diagonals follow the FillFrontDiagonals convention: TopLeft and TopRight for
			// side false, BottomLeft and BottomRight for side true.
			if(!side)
			{
				AddCell(start.TopLeft, side, standart, directProtect, protect);
				AddCell(start.TopRight, side, standart, directProtect, protect);
			}
			else
			{
				AddCell(start.BottomLeft, side, standart, directProtect, protect);
				AddCell(start.BottomRight, side, standart, directProtect, protect);
			}
		}

		/// <summary>
		/// Left and Right are full lines, while Top and Bottom stay single steps whatever the side.
		/// </summary>
		public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			FillLeft(start, side, standart, directProtect, protect);
			FillRight(start, side, standart, directProtect, protect);

			AddCell(start.Top, side, standart, directProtect, protect);
			AddCell(start.Bottom, side, standart, directProtect, protect);
		}
	}
}
