/*
 * Three callback delegate shapes that pass a message code, a connection state and error codes.
 * Each later form adds a connection handle, extended error, or callback and sub-entry ids.
 */
using System;

namespace Ras
{
    delegate void RasDialFunc(uint unMsg, RASCONNSTATE rasconnstate, int dwError);
    delegate void RasDialFunc1(IntPtr hrasconn, uint unMsg, RASCONNSTATE rascs, uint dwError, uint dwExtendedError);
    delegate void RasDialFunc2(int dwCallbackId, int dwSubEntry, IntPtr hrasconn, uint unMsg, RASCONNSTATE rascs, uint dwError, uint dwExtendedError);
}
