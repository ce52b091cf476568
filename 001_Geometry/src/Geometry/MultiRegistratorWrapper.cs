/*
 * Wraps a native multi-registrator pointer taken from HostHelper at construction and released on
 * Dispose. The point-cloud lookups dereference that pointer, so they need to be called before
 * Dispose.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Geometry
{
    
    public partial class MultiRegistratorWrapper : IDisposable
    {
        private unsafe reg.iMultiRegistrator* pMultiReg;

        public unsafe MultiRegistratorWrapper()
        {
            pMultiReg = HostHelper.GetMultiRegistrator();
        }
        
       
        public void getApplyTransformationSettings(ref System.Collections.Generic.Dictionary<UInt32, string> pointCloudIds)
        {
            
            // Only fills the caller's dictionary with point-cloud ids by way of getPointClouds.
            getPointClouds(ref pointCloudIds);
            
        }

        public unsafe void getPointClouds(ref System.Collections.Generic.Dictionary<UInt32, string> pointCloudIds)
        {
            pMultiReg->getPointClouds(pointCloudIds);
        }

        private unsafe void ReleaseMultiRegistrator()
        {
            // The null check and the reset below mean that a second Dispose does nothing, so the
            // native object is released once.
            if (pMultiReg != null)
            {
                pMultiReg->release();
                pMultiReg = null;
            }
        }

        #region IDisposable Members

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {

            // Both branches release the pointer in the same way.
            if (disposing)
                ReleaseMultiRegistrator();
            else
            {
                //dispose unmanaged resources
                ReleaseMultiRegistrator();
            }
        }

        //Implement IDisposable.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        #endregion
    }
}
