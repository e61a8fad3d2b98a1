/*
 * Notification bits 1, 2, 4 and 8, and RASCN_All at 0xF is all four OR-ed together.
 */
namespace Ras
{
    enum RASNOTIFICATION : uint
    {
        RASCN_Connection = 0x00000001U,
        RASCN_Disconnection = 0x00000002U,
        RASCN_BandwidthAdded = 0x00000004U,
        RASCN_BandwidthRemoved = 0x00000008U,
        RASCN_All = 0x0000000FU
    } 
}
