/*
 * Builds the kirin's move set from one step onto each of the four diagonals as standard moves,
 * plus a two-cell orthogonal leap that is collected into the jumps list. When promoted, it reuses
 * the shared lion routines for both the first move and the post-lion move, the same pair
 * LionGenerator calls.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
    public class KirinGenerator : MoveGenerator
    {
        public KirinGenerator() { }

        public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            AddCell(start.TopLeft, side, standart, directProtect, protect, false);
            AddCell(start.TopRight, side, standart, directProtect, protect, false);
            AddCell(start.BottomLeft, side, standart, directProtect, protect, false);
            AddCell(start.BottomRight, side, standart, directProtect, protect, false);

            // Each leap target is reached through the intermediate cell, so the null check keeps
            // start.Top.Top from throwing at a board edge. The leap cell goes into jumps rather
            // than standart.
            if(start.Top != null)
                AddCell(start.Top.Top, side, jumps, directProtect, protect, false);
            if (start.Bottom != null)
                AddCell(start.Bottom.Bottom, side, jumps, directProtect, protect, false);
            if (start.Left != null)
                AddCell(start.Left.Left, side, jumps, directProtect, protect, false);
            if (start.Right != null)
                AddCell(start.Right.Right, side, jumps, directProtect, protect, false);
        }

        public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            AddLionMoves(start, side, standart, directProtect, protect, jumps, lion);
        }
        public override void GetPostLionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, bool direction = false)
        {
            AddLionAfterMoves(start, side, standart, directProtect, protect);
        }
    }
}
