using System;
using UnityEngine;

namespace gridSystem
{
    /// <summary>
    /// Fills mesh arrays quad by quad: 4 vertices, 4 uvs and 6 triangle indices a quad.
    /// </summary>
    public static class MeshUtils
    {
        // A quad's corners in the unit square, in the order lower left, upper left, upper right,
        // lower right.
        private static readonly float[] cornerX = { -.5f, -.5f, .5f, .5f };
        private static readonly float[] cornerY = { -.5f, .5f, .5f, -.5f };

        public static void CreateEmptyMeshArrays(int quadCount, out Vector3[] vertices, out Vector2[] uvs, out int[] triangles)
        {
            vertices = new Vector3[4 * quadCount];
            uvs = new Vector2[4 * quadCount];
            triangles = new int[6 * quadCount];
        }

        /// <summary>
        /// Writes quad number index, centred on pos, of size baseSize, turned rot degrees about z,
        /// with its uvs spanning uv00 at the lower left to uv11 at the upper right.
        /// </summary>
        public static void AddToMeshArrays(Vector3[] vertices, Vector2[] uvs, int[] triangles, int index, Vector3 pos, float rot, Vector3 baseSize, Vector2 uv00, Vector2 uv11)
        {
            int v = index * 4;
            float cos = MathF.Cos(rot * MathF.PI / 180);
            float sin = MathF.Sin(rot * MathF.PI / 180);
            for (int i = 0; i < 4; i++)
            {
                float x = cornerX[i] * baseSize.x;
                float y = cornerY[i] * baseSize.y;
                vertices[v + i] = pos + new Vector3(x * cos - y * sin, x * sin + y * cos);
                uvs[v + i] = new Vector2(cornerX[i] < 0 ? uv00.x : uv11.x, cornerY[i] < 0 ? uv00.y : uv11.y);
            }

            // Two clockwise triangles: lower left, upper left, upper right and lower left, upper
            // right, lower right.
            int t = index * 6;
            triangles[t] = v;
            triangles[t + 1] = v + 1;
            triangles[t + 2] = v + 2;
            triangles[t + 3] = v;
            triangles[t + 4] = v + 2;
            triangles[t + 5] = v + 3;
        }
    }
}
