namespace JALDEFEN.BSGeom_3D
{
    /// <summary>
    /// One tetrahedron: iv0 to iv3 hold its four vertex indices, and pnbK is the neighbour across
    /// the face opposite ivK (uint.MaxValue on the hull).
    /// </summary>
    public struct Simplex_3D
    {
        public uint nIndex;
        public uint iv0;
        public uint iv1;
        public uint iv2;
        public uint iv3;
        public uint pnb0;
        public uint pnb1;
        public uint pnb2;
        public uint pnb3;

        public override string ToString()
        {
            // PNB values print as raw numbers; the text does not check whether they refer to
            // existing tetrahedra.
            return nIndex.ToString() + " [" + iv0.ToString() + ", " + iv1.ToString() + ", " + iv2.ToString() + ", " + iv3.ToString() + "], "
                + " PNB[" + pnb0.ToString() + ", " + pnb1.ToString() + ", " + pnb2.ToString() + ", " + pnb3.ToString() + "]";
        }
    }
}
