/*
 * Stores an array of Simplex_3D tetrahedra and hands it out through Get_DT. The short Construct_DT
 * overloads take double or float points with either an explicit insertion order or a randomization
 * flag. Each one forwards to a three-argument overload with the last argument false. Destroy_DT
 * and both dispose paths only drop the stored array.
 */
using System;

namespace JALDEFEN.BSGeom_3D
{
    public partial class BSDT_3D : IDisposable
    {
        /// <summary>
        /// Set to null by the constructor, and reset to null by Destroy_DT and by either dispose
        /// path.
        /// </summary>
        private Simplex_3D[] m_pDT;

        public BSDT_3D()
        {
            m_pDT = null;
        }

        private void ReleaseDisposing()
        {
            m_pDT = null;
        }

        private void ReleaseFinalizing()
        {
            m_pDT = null;
        }

        public bool Construct_DT(Vertex_3Dd[] Points, uint[] InsOrder)
        {
            return Construct_DT(Points, InsOrder, false);
        }

        public bool Construct_DT(Vertex_3Df[] Points, uint[] InsOrder)
        {
            return Construct_DT(Points, InsOrder, false);
        }

        public bool Construct_DT(Vertex_3Dd[] Points, bool bRandomization)
        {
            return Construct_DT(Points, bRandomization, false);
        }

        public bool Construct_DT(Vertex_3Dd[] Points)
        {
            // When no order or flag is given, randomization defaults to true.
            return Construct_DT(Points, true, false);
        }

        public bool Construct_DT(Vertex_3Df[] Points, bool bRandomization)
        {
            return Construct_DT(Points, bRandomization, false);
        }

        public bool Construct_DT(Vertex_3Df[] Points)
        {
            return Construct_DT(Points, true, false);
        }

        public Simplex_3D[] Get_DT()
        {
            // Returns the held array itself, not a copy, so edits by the caller change the stored
            // result, and the result is null after Destroy_DT.
            return m_pDT;
        }

        public void Destroy_DT()
        {
            m_pDT = null;
        }

        public static string GetVersion()
        {
            return "BSDTSimpleLib3D Managed - ver. Oct 23 2015\nAuthor: Jan Novak, jnovak@mail.example\nCopyright 2007 Example University\n\nRELEASE,EXACT_ARITHMETIC";
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseDisposing();
            }
            else
            {
                ReleaseFinalizing();
            }
        }

        ~BSDT_3D()
        {
            // Runs only when Dispose() was not called, because Dispose() suppresses finalization.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
