/*
 * Stores one int per cell of a width by height grid and maps a cell's indices to a world position
 * by scaling them by the cell size and adding the origin. Values and positions are read
 * separately, so a caller walks the cells with GetWidth and GetHeight.
 */
using UnityEngine;

namespace gridSystem
{
    /// <summary>
    /// A width by height grid of int values; cell (x, y) has its corner x and y cells from the origin.
    /// </summary>
    public class myGrid
    {
        private int width;
        private int height;
        private float cellSize;
        private Vector3 originPosition;
        private int[,] gridArray;

        public myGrid(int width, int height, float cellSize, Vector3 originPosition)
        {
            this.width = width;
            this.height = height;
            this.cellSize = cellSize;
            this.originPosition = originPosition;
            // Every cell starts at 0. Indices outside 0 to width - 1 and 0 to height - 1 throw on
            // SetValue and GetValue.
            gridArray = new int[width, height];
        }

        public int GetWidth()
        {
            return width;
        }

        public int GetHeight()
        {
            return height;
        }

        public float GetCellSize()
        {
            return cellSize;
        }

        public Vector3 GetWorldPosition(int x, int y)
        {
            // Cell (1, 1) with cell size 10 and origin (5, -5) gives (15, 5), the corner of that
            // cell.
            return new Vector3(x, y) * cellSize + originPosition;
        }

        public void SetValue(int x, int y, int value)
        {
            gridArray[x, y] = value;
        }

        public int GetValue(int x, int y)
        {
            return gridArray[x, y];
        }
    }
}
