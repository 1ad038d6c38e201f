/*
 * Wraps a serial port held through an unmanaged CSimpleSerial pointer, and offers chunked reads,
 * control of the RTS line and teardown. Read pulls data through the shared m_pbyBufRead buffer
 * until a short chunk arrives or StopReading clears the flag. Close releases the native handles
 * and is also reached through Dispose.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DalroZo
{
    public unsafe partial class CDalroZo: IDisposable
    {
        [DllImport( "kernel32.dll" )]
        public static extern int CloseHandle( int nHandle );

        [DllImport( "kernel32.dll" )]
        private static extern int EscapeCommFunction( int nHandle, uint dwFunc );

        /// <summary>
        /// Function codes passed to EscapeCommFunction to raise or drop the RTS line.
        /// </summary>
        private const uint SETRTS = 3;
        private const uint CLRRTS = 4;

        private static uint m_nBufSize = 1024;
        private CSimpleSerial* m_pSimpleSerial;
        private byte* m_pbyBufWrite;
        private byte* m_pbyBufRead;

        private uint m_nCurBaudrate_Baud;
        private uint m_nBaudrateLimitForSendDelay_Baud;
        private bool m_bContinueReading;

        /// <summary>
        /// Passes the one baud rate both as the current rate and as the limit for send delay.
        /// </summary>
        public bool Init( int nPortNumber, uint nBaudrate_Baud )
        {
            return Init( nPortNumber, nBaudrate_Baud, nBaudrate_Baud );
        }

        public void Close()
        {
            m_nCurBaudrate_Baud = 0;
            m_nBaudrateLimitForSendDelay_Baud = 0;
            CloseHandle( m_pSimpleSerial->m_hComm );
            // Marks each handle as closed so later calls, a second Close among them, see -1
            // rather than a released handle.
            m_pSimpleSerial->m_hComm = -1;
            CloseHandle( m_pSimpleSerial->m_hReadThread );
            m_pSimpleSerial->m_hReadThread = -1;
            CloseHandle( m_pSimpleSerial->m_hStopEvent );
            m_pSimpleSerial->m_hStopEvent = -1;
            m_pSimpleSerial->CloseAllWriteThreads();
        }

        public bool Read( List< byte > lbAnswer, uint dwTimeOut )
        {
            // Without a read buffer nothing is read, and lbAnswer is left untouched.
            if( m_pbyBufRead == null )
            {
                return false;
            }
            lbAnswer.Clear();
            m_bContinueReading = true;
            uint nCount;
            uint nBufSize = m_nBufSize;
            // A chunk that fills all m_nBufSize bytes may mean more data is waiting, so the loop
            // reads again. For example, reads of 1024 and then 300 bytes append 1324 bytes and
            // then stop.
            while( nBufSize == m_nBufSize )
            {
                nBufSize = m_pSimpleSerial->Read( m_pbyBufRead, m_nBufSize, dwTimeOut );
                nCount = 0;
                if( 0 < nBufSize )
                {
                    do
                    {
                        lbAnswer.Add( m_pbyBufRead[ nCount ] );
                        ++nCount;
                    }
                    while( nCount < nBufSize );
                }
                // A StopReading call made during the read ends the loop once the current chunk has
                // been appended, and Read then returns false.
                if( !m_bContinueReading )
                {
                    break;
                }
            }
            return m_bContinueReading;
        }

        public bool StopReading()
        {
            m_bContinueReading = false;
            return true;
        }

        public bool SetRTS()
        {
            bool bResult = false;
            // Reports true only when the call returns exactly 1.
            if( EscapeCommFunction( m_pSimpleSerial->m_hComm, SETRTS ) == 1 )
            {
                bResult = true;
            }
            return bResult;
        }

        public bool ClearRTS()
        {
            bool bResult = false;
            if( EscapeCommFunction( m_pSimpleSerial->m_hComm, CLRRTS ) == 1 )
            {
                bResult = true;
            }
            return bResult;
        }

        protected virtual void Dispose( bool bDisposing )
        {
            // With bDisposing false, nothing is released here.
            if( bDisposing )
            {
                Close();
            }
        }

        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }
    }
}
