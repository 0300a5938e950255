/*
 * An axis-aligned box in single precision, held as a minimum and a maximum for each axis.
 */
namespace JALDEFEN.BSGeom_3D
{
    public struct BoundingBoxf
    {
        public float x_min;
        public float x_max;
        public float y_min;
        public float y_max;
        public float z_min;
        public float z_max;

        public override string ToString()
        {
            // Each bound is rounded to three decimals, so a y_max of 0.5 prints as 0.500.
            return "X[" + x_min.ToString("0.000") + ", " + x_max.ToString("0.000") + "], "
                + "Y[" + y_min.ToString("0.000") + ", " + y_max.ToString("0.000") + "], "
                + "Z[" + z_min.ToString("0.000") + ", " + z_max.ToString("0.000") + "]";
        }
    }
}
