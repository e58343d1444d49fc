/*
 * One board square: its coordinates, its occupant, links to eight neighbours, and lists of pieces,
 * some of which Move.Weight and AddLionAfterMoves read.
 */
using System.Collections.Generic;

namespace Core
{
	public class Cell
	{
		public int X;
		public int Y;

		/// <summary>
		/// Neighbours run clockwise from Top at index 0 to TopLeft at 7; a null slot means
		/// off-board, and AddCell reports it as Border.
		/// </summary>
		public Cell[] AdjCells = new Cell[8];
		public Piece Piece;

		public List<Piece> Protectors = new List<Piece>();
		public List<Piece> LineProtectors = new List<Piece>();

		public List<Piece> Attackers = new List<Piece>();
		public List<Piece> LineAttackers = new List<Piece> ();

		public Cell(int x, int y, Piece piece) {
			X = x;
			Y = y;
			this.Piece = piece;
		}

		public Cell Top { get { return AdjCells[0]; } }
		public Cell TopRight { get { return AdjCells[1]; } }
		public Cell Right { get { return AdjCells[2]; } }
		public Cell BottomRight { get { return AdjCells[3]; } }
		public Cell Bottom { get { return AdjCells[4]; } }
		public Cell BottomLeft { get { return AdjCells[5]; } }
		public Cell Left { get { return AdjCells[6]; } }
		public Cell TopLeft { get { return AdjCells[7]; } }
	}
}
