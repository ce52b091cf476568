using System;
using System.Runtime.InteropServices;
using RCS;

/// <summary>
/// Wrapper that enables the native RCS Registration Panel to access managed data
/// </summary>

partial class RegisterPanel2Mgd : RegisterPanel.IRegisterPanel2Mgd, IDisposable
{
    private unsafe iRegistrationObjectsInfo* m_pInfo;

    public unsafe RegisterPanel2Mgd(iRegistrationObjectsInfo* pInfo)
    {
        // The native info pointer is kept as passed, not copied, so it must stay valid while this
        // wrapper is in use.
        m_pInfo = pInfo;
    }

    #region IDisposable Members

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    //Implement IDisposable.
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
}
