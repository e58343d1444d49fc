/*
 * Builds a Width-by-Height grid indexed [x, y] and fills every slot with an empty Cell once; Clear
 * sets each Piece to null but keeps the Cell objects and their other fields.
 */
namespace Core
{
	public class Board
	{
		public int Width;
		public int Height;
		public Cell[,] Cells;

		public Board(int width, int height) {
			Width = width;
			Height = height;
			Cells = new Cell[Width, Height];
			for(var i = 0; i < Height; ++i) {
				for(var j = 0; j < Width; ++j) {
					Cells[j,i] = new Cell(j,i,null);
				}
			}
		}

		public void Clear() {
			for(var i = 0;i < Height; ++i) {
				for(var j = 0; j < Width; ++j) {
					Cells[j,i].Piece = null;
				}
			}
		}

		public Cell this[int x, int y] {
			get { return Cells[x,y]; }
		}
	}
}
