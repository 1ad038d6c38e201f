using System;
using System.Runtime.InteropServices;

namespace DalroZo
{
    /// <summary>
    /// Handles of one serial port, kept in unmanaged memory by CDalroZo; -1 marks a closed handle.
    /// </summary>
    public unsafe struct CSimpleSerial
    {
        [StructLayout( LayoutKind.Sequential )]
        private struct COMMTIMEOUTS
        {
            public uint ReadIntervalTimeout;
            public uint ReadTotalTimeoutMultiplier;
            public uint ReadTotalTimeoutConstant;
            public uint WriteTotalTimeoutMultiplier;
            public uint WriteTotalTimeoutConstant;
        }

        [DllImport( "kernel32.dll" )]
        private static extern int SetCommTimeouts( int nHandle, ref COMMTIMEOUTS timeouts );

        [DllImport( "kernel32.dll" )]
        private static extern int ReadFile( int nHandle, byte* pbyBuf, uint nToRead, out uint nRead, IntPtr pOverlapped );

        // The answer is complete once the line stays quiet this long after a byte.
        private const uint m_nReadIntervalTimeout_ms = 100;

        public int m_hComm;
        public int m_hReadThread;
        public int m_hStopEvent;

        /// <summary>
        /// Waits up to dwTimeOut ms for the first byte and returns the number of bytes read, 0 on
        /// timeout or error.
        /// </summary>
        public uint Read( byte* pbyBuf, uint nBufSize, uint dwTimeOut )
        {
            COMMTIMEOUTS timeouts = new COMMTIMEOUTS();
            timeouts.ReadIntervalTimeout = m_nReadIntervalTimeout_ms;
            timeouts.ReadTotalTimeoutConstant = dwTimeOut;
            uint nRead;

            if( SetCommTimeouts( m_hComm, ref timeouts ) == 0 )
            {
                return 0;
            }
            if( ReadFile( m_hComm, pbyBuf, nBufSize, out nRead, IntPtr.Zero ) == 0 )
            {
                return 0;
            }
            return nRead;
        }

        public void CloseAllWriteThreads()
        {
            // CDalroZo.Write sends synchronously, so no write thread is ever left running.
        }
    }
}
