/*
 * Moves along diagonal lines with single orthogonal steps; when promoted it adds sideways and
 * backward lines and a two-cell forward reach split between lion and jumps, and GetPostLionMoves
 * offers the follow-up.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
	public class DragonHorseGenerator : MoveGenerator
	{
		public DragonHorseGenerator() { }

		public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			FillFrontDiagonals(start, side, standart, directProtect, protect);
			FillBackDiagonals(start, side, standart, directProtect, protect);
			AddCell(start.Top, side, standart, directProtect, protect);
			AddCell(start.Bottom, side, standart, directProtect, protect);
			AddCell(start.Left, side, standart, directProtect, protect);
			AddCell(start.Right, side, standart, directProtect, protect);
		}

		/// <summary>
		/// Straight forward is covered by neither a line nor a plain step here; it comes only from
		/// the lion and jumps pair below.
		/// </summary>
		public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
		{
			FillFrontDiagonals(start, side, standart, directProtect, protect);
			FillBackDiagonals(start, side, standart, directProtect, protect);
			FillLeft(start, side, standart, directProtect, protect);
			FillRight(start, side, standart, directProtect, protect);
			FillBack(start, side, standart, directProtect, protect);
			
			// The adjacent forward cell goes to lion and the cell beyond it to jumps; the second
			// is added whatever the first holds, and is skipped only when the first is off-board.
			// Example, side false: Top goes to lion and Top.Top goes to jumps.
			if (side) {
				var bot = start.Bottom;
				if(bot != null) {
				AddCell(bot, side, lion, directProtect, protect);
				var botbot = bot.Bottom;
				AddCell(botbot, side, jumps, directProtect, protect);
				}
			} else {
				var top = start.Top;
				if(top != null) {
				AddCell(top, side, lion, directProtect, protect);
				var topTop = top.Top;
				AddCell(topTop, side, jumps, directProtect, protect);
				}
			}
		}

		/// <summary>
		/// Lion follow-up offers staying, Top or Bottom; an edge or an own piece there is no move.
		/// </summary>
		public override void GetPostLionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, bool direction = false) {
				AddSelfCell(start, standart);
				AddCell(start.Top, side, standart, directProtect, protect);
				AddCell(start.Bottom, side, standart, directProtect, protect);
		}
	}
}
