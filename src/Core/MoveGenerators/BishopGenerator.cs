/*
 * Moves along all four diagonal lines; when promoted it also steps one cell orthogonally, the same
 * targets that DragonHorseGenerator.GetMoves produces.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
	public class BishopGenerator : MoveGenerator
	{
		public BishopGenerator() { }

		public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			FillFrontDiagonals(start, side, standart, directProtect, protect);
			FillBackDiagonals(start, side, standart, directProtect, protect);
		}

		/// <summary>
		/// Runs the diagonal lines first, then single orthogonal steps; a step onto the edge adds
		/// nothing, and a step onto an own piece goes to directProtect.
		/// </summary>
		public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			FillFrontDiagonals(start, side, standart, directProtect, protect);
			FillBackDiagonals(start, side, standart, directProtect, protect);
			AddCell(start.Top, side, standart, directProtect, protect);
			AddCell(start.Bottom, side, standart, directProtect, protect);
			AddCell(start.Left, side, standart, directProtect, protect);
			AddCell(start.Right, side, standart, directProtect, protect);
		}
	}
}
