/*
 * An axis-aligned box in double precision, held as a minimum and a maximum for each axis.
 */
namespace JALDEFEN.BSGeom_3D
{
    public struct BoundingBoxd
    {
        public double x_min;
        public double x_max;
        public double y_min;
        public double y_max;
        public double z_min;
        public double z_max;

        public override string ToString()
        {
            // Each bound is rounded to three decimals, so an x_min of 2.34567 prints as X[2.346,
            // followed by x_max.
            return "X[" + x_min.ToString("0.000") + ", " + x_max.ToString("0.000") + "], "
                + "Y[" + y_min.ToString("0.000") + ", " + y_max.ToString("0.000") + "], "
                + "Z[" + z_min.ToString("0.000") + ", " + z_max.ToString("0.000") + "]";
        }
    }
}
