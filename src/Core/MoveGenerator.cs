/*
 * Base for per-piece move generators: each subclass combines these helpers, which walk from a
 * start cell along Cell neighbour links and sort every cell they reach into lists the caller
 * supplies. The target list gets empty and enemy cells, directProtect gets own pieces reached
 * directly, protect gets cells seen through the first enemy on a line, and jumps and lion get the
 * cells of two-step reaches. FillFront-style helpers treat Bottom as forward for side true and Top
 * for side false. The helpers only append to the lists and never clear them.
 */
using System.Collections.Generic;

namespace Core
{
	public abstract class MoveGenerator
	{
		/// <summary>
		/// Outcome of testing one cell: Ok is empty, Protect is an own piece of the same Side,
		/// Attack is an enemy piece, and Border is a null neighbour, meaning the edge.
		/// </summary>
		public enum CellResult
		{
			Ok,
			Protect,
			Attack,
			Border
		}

		/// <summary>
		/// Line-walk step derived from CellResult: stop, keep going normally, or keep going after
		/// passing an enemy piece.
		/// </summary>
		private enum TileProcessResult
		{
			None,
			BreakLoop,
			ContinueLine
		}

		/// <summary>
		/// Abstract: each subclass decides which helpers run and which of the five lists receive
		/// cells.
		/// </summary>
		public abstract void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion);

		protected MoveGenerator() { }

		/// <summary>
		/// Classifies one cell and records it. Normally an empty or enemy cell goes into list and
		/// an own piece into directProtect; with protectLine, every non-null cell goes into protect
		/// instead, whatever it holds. A null cell adds nothing and yields Border, so callers may
		/// pass missing neighbours directly.
		/// </summary>
		protected CellResult AddCell(Cell cell, bool side, List<Cell> list, List<Cell> directProtect, List<Cell> protect, bool protectLine = false)
		{
			if(cell != null)
			{
				if(protectLine) {
					if(cell.Piece != null) {
						if(cell.Piece.Side == side) {
							protect.Add(cell);
							return CellResult.Protect;
						} else {
							protect.Add(cell);
							return CellResult.Attack;
						}
					} else {
						protect.Add(cell);
						return CellResult.Ok;
					}
				}
				else if(cell.Piece != null)
				{
					if(cell.Piece.Side == side)
					{
						directProtect.Add(cell);
						return CellResult.Protect;
					}
					else
					{
						list.Add(cell);
						return CellResult.Attack;
					}
				}
				else
				{
					list.Add(cell);
					return CellResult.Ok;
				}
			}

			return CellResult.Border;
		}

		/// <summary>
		/// Maps AddCell's result to a walk step: the edge or an own piece ends the line, an enemy
		/// continues it in protect mode, and an empty cell continues it unchanged.
		/// </summary>
		private TileProcessResult ProcessTile(Cell next, bool side, List<Cell> list, List<Cell> directProtect, List<Cell> protect, bool continueProtectLine = false)
		{
			switch(AddCell(next, side, list, directProtect, protect, continueProtectLine))
			{
				case CellResult.Border: return TileProcessResult.BreakLoop;
				case CellResult.Protect: return TileProcessResult.BreakLoop;
				case CellResult.Attack: return TileProcessResult.ContinueLine;
				case CellResult.Ok: return TileProcessResult.None;
				default: return TileProcessResult.BreakLoop;
			}
		}

		/// <summary>
		/// Walks both forward diagonals until blocked. Empty cells and the first enemy go to list;
		/// an own piece goes to directProtect and stops the ray. After the first enemy the ray
		/// continues and puts every cell into protect, ending at the next piece of either side or
		/// at the edge. Example, with cells outward empty, enemy, empty, own: list gets the first
		/// two and protect gets the last two.
		/// </summary>
		protected void FillFrontDiagonals(Cell start, bool side, List<Cell> list, List<Cell> directProtect, List<Cell> protect)
		{
			var continueProtect = false;

			// For side true the rays step BottomLeft and then BottomRight; for side false they
			// step TopRight and then TopLeft.
			var next = side ? start.BottomLeft : start.TopRight;
			while(true)
			{
				var res = ProcessTile(next, side, list, directProtect, protect, continueProtect);
				if(res == TileProcessResult.BreakLoop) break;
				if(res == TileProcessResult.ContinueLine) {
					if (continueProtect)
						break;
					else
						continueProtect = true;
				}
				next = side ? next.BottomLeft : next.TopRight;
			}

			// Resets the flag so the second ray starts in normal mode; without it, an enemy met on
			// the first ray would send all of the second ray's cells to protect.
			continueProtect = false;

			next = side ? start.BottomRight : start.TopLeft;
			while(true)
			{
				var res = ProcessTile(next, side, list, directProtect, protect, continueProtect);

				if(res == TileProcessResult.BreakLoop) break;

				if(res == TileProcessResult.ContinueLine) {
					if (continueProtect)
						break;
					else
						continueProtect = true;
				}
				next = side ? next.BottomRight : next.TopLeft;
			}
		}

		/// <summary>
		/// Same walk on the two diagonals opposite to FillFrontDiagonals: TopRight and TopLeft for
		/// side true, BottomLeft and BottomRight for side false; the two methods together cover all
		/// four diagonals.
		/// </summary>
		protected void FillBackDiagonals(Cell start, bool side, List<Cell> list, List<Cell> directProtect, List<Cell> protect)
		{
			var continueProtect = false;

			var next = !side ? start.BottomLeft : start.TopRight;
			while(true)
			{
				var res = ProcessTile(next, side, list, directProtect, protect, continueProtect);

				if(res == TileProcessResult.BreakLoop) break;

				if(res == TileProcessResult.ContinueLine) {
					if (continueProtect)
						break;
					else
						continueProtect = true;
				}
				next = !side ? next.BottomLeft : next.TopRight;
			}

			continueProtect = false;

			next = !side ? start.BottomRight : start.TopLeft;
			while(true)
			{
				var res = ProcessTile(next, side, list, directProtect, protect, continueProtect);

				if(res == TileProcessResult.BreakLoop) break;

				if(res == TileProcessResult.ContinueLine) {
					if (continueProtect)
						break;
					else
						continueProtect = true;
				}
				next = !side ? next.BottomRight : next.TopLeft;
			}
		}

		/// <summary>
		/// Same walk straight forward: Bottom for side true, Top for side false.
		/// </summary>
		protected void FillFront(Cell start, bool side, List<Cell> list, List<Cell> directProtect, List<Cell> protect)
		{
			var continueProtect = false;

			if(side)
			{
				var next = start.Bottom;
				while(true)
				{
					var res = ProcessTile(next, true, list, directProtect, protect, continueProtect);

					if(res == TileProcessResult.BreakLoop) break;

					if(res == TileProcessResult.ContinueLine) {
						if (continueProtect)
							break;
						else
							continueProtect = true;
					}
					next = next.Bottom;
				}
			}
			else
			{
				var next = start.Top;
				while(true)
				{
					var res = ProcessTile(next, false, list, directProtect, protect, continueProtect);

					if(res == TileProcessResult.BreakLoop) break;

					if(res == TileProcessResult.ContinueLine) {
						if (continueProtect)
							break;
						else
							continueProtect = true;
					}
					next = next.Top;
				}
			}
		}

		/// <summary>
		/// Straight backward: Top for side true, Bottom for side false.
		/// </summary>
		protected void FillBack(Cell start, bool side, List<Cell> list, List<Cell> directProtect, List<Cell> protect)
		{
			var continueProtect = false;

			if(!side)
			{
				var next = start.Bottom;

				while(true)
				{
					var res = ProcessTile(next, false, list, directProtect, protect, continueProtect);

					if(res == TileProcessResult.BreakLoop) break;

					if(res == TileProcessResult.ContinueLine) {
						if (continueProtect)
							break;
						else
							continueProtect = true;
					}
					next = next.Bottom;
				}
			}
			else
			{
				var next = start.Top;

				while(true)
				{
					var res = ProcessTile(next, true, list, directProtect, protect, continueProtect);

					if(res == TileProcessResult.BreakLoop) break;

					if(res == TileProcessResult.ContinueLine) {
						if (continueProtect)
							break;
						else
							continueProtect = true;
					}
					next = next.Top;
				}
			}
		}

		/// <summary>
		/// FillTop, FillBottom, FillLeft and FillRight use fixed board directions; side only tells
		/// own pieces from enemies.
		/// </summary>
		protected void FillTop(Cell start, bool side, List<Cell> list, List<Cell> directProtect, List<Cell> protect)
		{
			var continueProtect = false;

			var next = start.Top;
			while(true)
			{
				var res = ProcessTile(next, side, list, directProtect, protect, continueProtect);

				if(res == TileProcessResult.BreakLoop) break;

				if(res == TileProcessResult.ContinueLine) {
					if (continueProtect)
						break;
					else
						continueProtect = true;
				}
				next = next.Top;
			}
		}

		protected void FillBottom(Cell start, bool side, List<Cell> list, List<Cell> directProtect, List<Cell> protect)
		{
			var continueProtect = false;

			var next = start.Bottom;
			while(true)
			{
				var res = ProcessTile(next, side, list, directProtect, protect, continueProtect);

				if(res == TileProcessResult.BreakLoop) break;

				if(res == TileProcessResult.ContinueLine) {
					if (continueProtect)
						break;
					else
						continueProtect = true;
				}
				next = next.Bottom;
			}
		}

		protected void FillLeft(Cell start, bool side, List<Cell> list, List<Cell> directProtect, List<Cell> protect)
		{
			var continueProtect = false;

			var next = start.Left;
			while(true)
			{
				var res = ProcessTile(next, side, list, directProtect, protect, continueProtect);

				if(res == TileProcessResult.BreakLoop) break;
				if(res == TileProcessResult.ContinueLine) {
					if (continueProtect)
						break;
					else
						continueProtect = true;
				}
				next = next.Left;
			}
		}

		protected void FillRight(Cell start, bool side, List<Cell> list, List<Cell> directProtect, List<Cell> protect)
		{
			var continueProtect = false;

			var next = start.Right;
			while(true)
			{
				var res = ProcessTile(next, side, list, directProtect, protect, continueProtect);

				if(res == TileProcessResult.BreakLoop) break;

				if(res == TileProcessResult.ContinueLine) {
					if (continueProtect)
						break;
					else
						continueProtect = true;
				}
				next = next.Right;
			}
		}

		/// <summary>
		/// Adds the start cell without any check, giving a stay-in-place entry.
		/// </summary>
		protected void AddSelfCell(Cell cell, List<Cell> list)
		{
			list.Add(cell);
		}

		/// <summary>
		/// Each existing neighbour goes to lion, and each cell two steps away goes to jumps,
		/// covering the 16-cell ring: three cells beyond each orthogonal neighbour and one beyond
		/// each diagonal neighbour. AddCell results are ignored, so a piece next to start does not
		/// block the cell behind it, and own pieces still go to directProtect. A null neighbour
		/// skips its whole group, since cells further out are off-board too.
		/// </summary>
		protected void AddLionMoves(Cell cell, bool side, List<Cell> list, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion) {
			var test = cell.Top;
			if(test != null) {
				AddCell(test, side, lion, directProtect, protect);
				AddCell(test.TopLeft, side, jumps, directProtect, protect);
				AddCell(test.Top, side, jumps, directProtect, protect);
				AddCell(test.TopRight, side, jumps, directProtect, protect);
			}

			test = cell.Bottom;
			if(test != null) {
				AddCell(test, side, lion, directProtect, protect);
				AddCell(test.BottomLeft, side, jumps, directProtect, protect);
				AddCell(test.Bottom, side, jumps, directProtect, protect);
				AddCell(test.BottomRight, side, jumps, directProtect, protect);
			}

			test = cell.Left;
			if(test != null) {
				AddCell(test, side, lion, directProtect, protect);
				AddCell(test.TopLeft, side, jumps, directProtect, protect);
				AddCell(test.Left, side, jumps, directProtect, protect);
				AddCell(test.BottomLeft, side, jumps, directProtect, protect);
			}

			test = cell.Right;
			if(test != null) {
				AddCell(test, side, lion, directProtect, protect);
				AddCell(test.TopRight, side, jumps, directProtect, protect);
				AddCell(test.Right, side, jumps, directProtect, protect);
				AddCell(test.BottomRight, side, jumps, directProtect, protect);
			}

			test = cell.TopLeft;
			if(test != null) {
				AddCell(test, side, lion, directProtect, protect);
				AddCell(test.TopLeft, side, jumps, directProtect, protect);
			}

			test = cell.TopRight;
			if(test != null) {
				AddCell(test, side, lion, directProtect, protect);
				AddCell(test.TopRight, side, jumps, directProtect, protect);
			}

			test = cell.BottomLeft;
			if(test != null) {
				AddCell(test, side, lion, directProtect, protect);
				AddCell(test.BottomLeft, side, jumps, directProtect, protect);
			}

			test = cell.BottomRight;
			if(test != null) {
				AddCell(test, side, lion, directProtect, protect);
				AddCell(test.BottomRight, side, jumps, directProtect, protect);
			}
		}

		/// <summary>
		/// Offers staying put plus each neighbour through AddCell. A neighbour is skipped entirely,
		/// landing in no list, when it holds an enemy Lion or promoted Kirin that has both
		/// LineAttackers and Protectors, unless LionCaptureOneCell is set on the GameplayController
		/// instance.
		/// </summary>
		protected void AddLionAfterMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect) {
			AddSelfCell(start, standart);
			foreach(var next in start.AdjCells) {
				if(next != null) {
					if(next.Piece != null && next.Piece.Side != side && next.LineAttackers.Count > 0 && next.Protectors.Count > 0 && (next.Piece.Type == PieceType.Lion || (next.Piece.Type == PieceType.Kirin && next.Piece.Promoted)) && !GameplayController.Instance.LionCaptureOneCell)
						continue;
					AddCell(next, side, standart, directProtect, protect);
				}
			}
		}

		/// <summary>
		/// Does nothing by default; generators whose moves change on promotion override it and fill
		/// the same lists as GetMoves.
		/// </summary>
		public virtual void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion) { }

		/// <summary>
		/// Does nothing by default; direction lets an override choose between two axes, as
		/// DragonKingGenerator does.
		/// </summary>
		public virtual void GetPostLionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, bool direction = false) { }
	}
}
