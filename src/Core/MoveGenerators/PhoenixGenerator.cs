/*
 * An unpromoted phoenix steps one cell orthogonally and leaps exactly two cells along each
 * diagonal, with the leap targets going into jumps. Promoted, it slides in all eight directions
 * using the same Fill calls as QueenGenerator, and everything goes into standart.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
    public class PhoenixGenerator : MoveGenerator
    {
        public PhoenixGenerator() { }

        public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            AddCell( start.Top, side, standart, directProtect, protect, false);
            AddCell( start.Bottom, side, standart, directProtect, protect, false);
            AddCell( start.Left, side, standart, directProtect, protect, false);
            AddCell( start.Right, side, standart, directProtect, protect, false);

            // The two-step diagonal is reached through the first diagonal cell, so the null check
            // stops TopLeft.TopLeft from being read off a board edge.
            if (start.TopLeft != null)
                AddCell( start.TopLeft.TopLeft, side, jumps, directProtect, protect, false);
            if (start.TopRight != null)
                AddCell( start.TopRight.TopRight, side, jumps, directProtect, protect, false);
            if (start.BottomLeft != null)
                AddCell(start.BottomLeft.BottomLeft, side, jumps, directProtect, protect, false);
            if (start.BottomRight != null)
                AddCell( start.BottomRight.BottomRight, side, jumps, directProtect, protect, false);
        }

        /// <summary>
        /// No Fill call here receives jumps or lion, so a promoted phoenix leaves both lists as the
        /// caller passed them.
        /// </summary>
        public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            FillLeft(start, side, standart, directProtect, protect);
            FillRight(start, side, standart, directProtect, protect);
            FillFront(start, side, standart, directProtect, protect);
            FillBack(start, side, standart, directProtect, protect);
            FillFrontDiagonals(start, side, standart, directProtect, protect);
            FillBackDiagonals(start, side, standart, directProtect, protect);
        }
    }
}
