/*
 * Moves along orthogonal lines with single diagonal steps; when promoted it adds backward diagonal
 * lines and a two-cell reach along each forward diagonal, and GetPostLionMoves offers a follow-up
 * on one diagonal axis.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
	public class DragonKingGenerator : MoveGenerator
	{
		public DragonKingGenerator() { }

		public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			FillFront(start, side, standart, directProtect, protect);
			FillBack(start, side, standart, directProtect, protect);
			FillLeft(start, side, standart, directProtect, protect);
			FillRight(start, side, standart, directProtect, protect);

			AddCell(start.TopLeft, side, standart, directProtect, protect);
			AddCell(start.TopRight, side, standart, directProtect, protect);
			AddCell(start.BottomLeft, side, standart, directProtect, protect);
			AddCell(start.BottomRight, side, standart, directProtect, protect);
		}

		/// <summary>
		/// The forward diagonals get no line here; they come from the lion and jumps pairs below,
		/// while FillFront and FillBack still cover straight ahead and straight behind.
		/// </summary>
		public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			FillBackDiagonals(start, side, standart, directProtect, protect);
			FillFront(start, side, standart, directProtect, protect);
			FillBack(start, side, standart, directProtect, protect);
			FillLeft(start, side, standart, directProtect, protect);
			FillRight(start, side, standart, directProtect, protect);

			// For each forward diagonal, the neighbour goes to lion and the next cell on that
			// diagonal goes to jumps, even if the neighbour is occupied; a missing neighbour skips
			// both. Side true uses BottomLeft and BottomRight, side false uses TopLeft and
			// TopRight.
			if(side) {
				var botleft = start.BottomLeft;
				if(botleft != null) {
				AddCell(botleft, side, lion, directProtect, protect);
				var botbotleft = botleft.BottomLeft;
				AddCell(botbotleft, side, jumps, directProtect, protect);
				}

				var botright = start.BottomRight;
				if(botright != null) {
					AddCell(botright, side, lion, directProtect, protect);
					var botbotright = botright.BottomRight;
					AddCell(botbotright, side, jumps, directProtect, protect);
				}
			} else {
				var topleft = start.TopLeft;
				if(topleft != null) {
				AddCell(topleft, side, lion, directProtect, protect);
				var toptopleft = topleft.TopLeft;
				AddCell(toptopleft, side, jumps, directProtect, protect);
				}

				var topright = start.TopRight;
				if(topright != null) {
					AddCell(topright, side, lion, directProtect, protect);
					var toptopright = topright.TopRight;
					AddCell(toptopright, side, jumps, directProtect, protect);
				}
			}
		}

		/// <summary>
		/// Offers staying put plus both steps on one diagonal axis: direction true gives TopLeft
		/// and BottomRight, false gives TopRight and BottomLeft. An edge or an own piece produces
		/// no entry in standart.
		/// </summary>
		public override void GetPostLionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, bool direction = false) {
				AddSelfCell(start, standart);
				if(direction) {
					AddCell(start.TopLeft, side, standart, directProtect, protect);
					AddCell(start.BottomRight, side, standart, directProtect, protect);
				} else {
					AddCell(start.TopRight, side, standart, directProtect, protect);
					AddCell(start.BottomLeft, side, standart, directProtect, protect);
				}
		}
	}
}
