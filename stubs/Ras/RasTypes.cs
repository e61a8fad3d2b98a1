// Remplaçant des types du service d'accès distant de Windows (RAS) qu'utilisent RasManager.Modem et le dossier src/Ras :
// ces machines n'ont ni RAS ni modem. Ces types ne font que porter les valeurs que Modem lit ou écrit.
using System;
using System.Runtime.InteropServices;

namespace Ras
{
    /// <summary>
    /// Identifiant disposé comme le GUID de Windows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct GUID
    {
        public uint Data1;
        public ushort Data2;
        public ushort Data3;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Data4;
    }

    /// <summary>
    /// États d'une numérotation, tels que les fonctions de rappel RasDialFunc les reçoivent.
    /// </summary>
    enum RASCONNSTATE
    {
        RASCS_OpenPort = 0,
        RASCS_Connected = 0x2000,
        RASCS_Disconnected = 0x2001
    }

    public class RasDialNotify1EventArgs : EventArgs
    {
    }

    public class RasDialNotify2EventArgs : EventArgs
    {
    }

    public delegate void RasErrorEventHandler(object sender, RasErrorEventArgs e);

    public class RasErrorEventArgs : EventArgs
    {
        internal RasErrorEventArgs(int errorCode, string errorMessage)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        public int ErrorCode { get; private set; }
        public string ErrorMessage { get; private set; }
    }
}
