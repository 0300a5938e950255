/*
 * A double-precision point tagged with an index, printed as the index followed by coordinates
 * rounded to three decimals.
 */
namespace JALDEFEN.BSGeom_3D
{
    public struct Vertex_3Dd
    {
        public uint nIndex;
        public double x;
        public double y;
        public double z;

        public override string ToString()
        {
            return nIndex.ToString() + " [" + x.ToString("0.000") + ", " + y.ToString("0.000") + ", " + z.ToString("0.000") + "]";
        }
    }
}
