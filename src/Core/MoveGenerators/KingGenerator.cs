/*
 * Generates the king's moves by passing each cell in start.AdjCells to AddCell as a standard move;
 * the jumps and lion lists are never filled.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
    public class KingGenerator : MoveGenerator
    {
        public KingGenerator() { }


        public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            foreach (Cell c in start.AdjCells)
                AddCell(c, side, standart, directProtect, protect, false);
        }

    }
}
