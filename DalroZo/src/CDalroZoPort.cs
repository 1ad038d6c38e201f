/*
 * Drives a serial port through kernel32 calls on unmanaged memory. The constructor allocates the
 * CSimpleSerial record and the write and read buffers, each m_nBufSize bytes, and marks its
 * handles -1. Init must succeed before Write, which uses the handle Init stores in
 * m_pSimpleSerial->m_hComm and compares the stored rate with the send-delay limit. Write copies
 * the string into the write buffer and sends it in one WriteFile call or one byte at a time.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace DalroZo
{
    public unsafe partial class CDalroZo
    {
        /// <summary>
        /// Sequential layout keeps the field order of the Win32 DCB that SetCommState reads; fFlags
        /// stands for the one DWORD holding its bit fields.
        /// </summary>
        [StructLayout( LayoutKind.Sequential )]
        private struct DCB
        {
            public uint DCBlength;
            public uint BaudRate;
            public uint fFlags;
            public ushort wReserved;
            public ushort XonLim;
            public ushort XoffLim;
            public byte ByteSize;
            public byte Parity;
            public byte StopBits;
            public byte XonChar;
            public byte XoffChar;
            public byte ErrorChar;
            public byte EofChar;
            public byte EvtChar;
            public ushort wReserved1;
        }

        [DllImport( "kernel32.dll", CharSet = CharSet.Ansi )]
        private static extern int CreateFile( string strFileName, uint dwDesiredAccess, uint dwShareMode,
                                              IntPtr pSecurityAttributes, uint dwCreationDisposition,
                                              uint dwFlagsAndAttributes, IntPtr hTemplateFile );

        [DllImport( "kernel32.dll" )]
        private static extern int SetCommState( int nHandle, ref DCB dcb );

        [DllImport( "kernel32.dll" )]
        private static extern int WriteFile( int nHandle, byte* pbyBuf, uint nToWrite, out uint nWritten, IntPtr pOverlapped );

        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint OPEN_EXISTING = 3;
        private const uint DCB_FBINARY = 1;

        /// <summary>
        /// The port stays closed (handles -1) until Init, so Close, Read and SetRTS fail cleanly.
        /// </summary>
        public CDalroZo()
        {
            m_pSimpleSerial = (CSimpleSerial*)Marshal.AllocHGlobal( sizeof( CSimpleSerial ) );
            m_pSimpleSerial->m_hComm = -1;
            m_pSimpleSerial->m_hReadThread = -1;
            m_pSimpleSerial->m_hStopEvent = -1;
            m_pbyBufWrite = (byte*)Marshal.AllocHGlobal( (int)m_nBufSize );
            m_pbyBufRead = (byte*)Marshal.AllocHGlobal( (int)m_nBufSize );
        }

        /// <summary>
        /// Opens COM[nPortNumber] at the given rate, 8 data bits, no parity, one stop bit.
        /// </summary>
        public bool Init( int nPortNumber, uint nBaudrate_Baud, uint nBaudrateLimitForSendDelay_Baud )
        {
            // Share mode 0 asks for exclusive access; port 3 gives the device name \\.\COM3.
            int hComm = CreateFile( "\\\\.\\COM" + nPortNumber, GENERIC_READ | GENERIC_WRITE, 0,
                                    IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero );
            if( hComm == -1 )
            {
                return false;
            }

            // Apart from the fields set below the DCB is all zeros, so Parity 0 and StopBits 0
            // mean no parity and one stop bit, and binary mode is the only flag.
            DCB dcb = new DCB();
            dcb.DCBlength = (uint)sizeof( DCB );
            dcb.BaudRate = nBaudrate_Baud;
            dcb.fFlags = DCB_FBINARY;
            dcb.ByteSize = 8;
            if( SetCommState( hComm, ref dcb ) == 0 )
            {
                // The handle is released on failure, so m_hComm keeps -1.
                CloseHandle( hComm );
                return false;
            }

            m_pSimpleSerial->m_hComm = hComm;
            m_nCurBaudrate_Baud = nBaudrate_Baud;
            m_nBaudrateLimitForSendDelay_Baud = nBaudrateLimitForSendDelay_Baud;
            return true;
        }

        /// <summary>
        /// Sends the characters as bytes; at or below the send-delay limit byte by byte with a short
        /// pause, so a slow receiver keeps up.
        /// </summary>
        public bool Write( string strData )
        {
            uint nCount = (uint)strData.Length;
            uint nWritten;

            // Too long a string is refused before anything is sent; an empty one writes no bytes.
            if( nCount > m_nBufSize )
            {
                return false;
            }
            for( int i = 0; i < strData.Length; i++ )
            {
                // Each char keeps only its low 8 bits, e.g. U+0141 becomes 0x41.
                m_pbyBufWrite[ i ] = (byte)strData[ i ];
            }

            // At or below the limit, e.g. 9600 Baud with limit 9600, each byte gets its own call
            // and a 1 ms pause; a failed or short write returns false with earlier bytes already
            // sent.
            if( m_nCurBaudrate_Baud <= m_nBaudrateLimitForSendDelay_Baud )
            {
                for( uint i = 0; i < nCount; i++ )
                {
                    if( WriteFile( m_pSimpleSerial->m_hComm, m_pbyBufWrite + i, 1, out nWritten, IntPtr.Zero ) == 0 || nWritten != 1 )
                    {
                        return false;
                    }
                    Thread.Sleep( 1 );
                }
                return true;
            }

            // Above the limit one call sends all, succeeding only if every byte is reported
            // written.
            return WriteFile( m_pSimpleSerial->m_hComm, m_pbyBufWrite, nCount, out nWritten, IntPtr.Zero ) != 0
                && nWritten == nCount;
        }
    }
}
