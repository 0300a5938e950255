/*
 * A single-precision point tagged with an index, printed as the index followed by coordinates
 * rounded to three decimals.
 */
namespace JALDEFEN.BSGeom_3D
{
    public struct Vertex_3Df
    {
        public uint nIndex;
        public float x;
        public float y;
        public float z;

        public override string ToString()
        {
            return nIndex.ToString() + " [" + x.ToString("0.000") + ", " + y.ToString("0.000") + ", " + z.ToString("0.000") + "]";
        }
    }
}
