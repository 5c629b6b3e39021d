/*
 * Fills a mesh with one quad per grid cell and colours each quad through a UV x coordinate taken
 * from the cell's value.
 */
using gridSystem;
using UnityEngine;

public class HeatMapVisual
{
    private myGrid grid;
    private Mesh mesh;

    public void UpdateHeatMapVisual(Mesh mesh, myGrid grid)
    {
        this.mesh = mesh;
        this.grid = grid;

        Vector3[] vertices;
        Vector2[] uv;
        int[] triangles;
        
        // Arrays are sized for width*height quads, and a cell's slot is x*height+y; in a 3x4 grid,
        // cell (2,1) lands at 2*4+1 = 9.
        MeshUtils.CreateEmptyMeshArrays(grid.GetWidth() * grid.GetHeight(), out vertices, out uv, out triangles);

        for(int x = 0; x < grid.GetWidth(); x++)
        {
            for(int y = 0; y< grid.GetHeight(); y++)
            {
                int index = x * grid.GetHeight() + y;
                Vector3 quadSize = new Vector3(1f, 1f) * grid.GetCellSize();

                // The float cast avoids integer division, so a value of 50 gives 0.5 and the range
                // 0..100 maps to 0..1.
                float gridValueNormalized = (float)grid.GetValue(x, y) / 100;
                Vector2 gridValueUV = new Vector2(gridValueNormalized, 0);

                // The quad's position is offset half a cell from GetWorldPosition, and the same UV
                // is passed twice.
                MeshUtils.AddToMeshArrays(vertices, uv, triangles, index, grid.GetWorldPosition(x, y) + quadSize * .5f,
                0f, quadSize, gridValueUV, gridValueUV);        }
        }
        
        // Vertices go in before triangles because Unity checks triangle indices against the
        // current vertex array.
        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;
        
    }
}
