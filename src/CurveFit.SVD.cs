/*
 * Declares two auto-layout value structs: one groups the counts ncol and nv with the jagged arrays
 * w and index and the array y, the other pairs irow and icol with determ.
 */
using System.Runtime.InteropServices;

namespace CurveFit
{
    [StructLayout(LayoutKind.Auto)]
    internal struct SvdMatrixData
    {
        public int ncol;
        public int nv;
        public double[][] w;
        public double[] y;
        public int[][] index;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct PivotPosition
    {
        public int irow;
        public int icol;
        public double determ;
    }
}
