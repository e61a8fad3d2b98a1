/*
 * Projection codes as int; two use the high bits 0x10000 and 0x20000, and the rest lie below
 * 0x10000.
 */
namespace Ras
{
    enum RASPROJECTION:int
    {
        RASP_Amb = 0x00010000,
        RASP_PppNbf = 0x803F,
        RASP_PppIpx = 0x802B,
        RASP_PppIp = 0x8021,
        RASP_PppCcp = 0x80FD,
        RASP_PppLcp = 0xC021,
        RASP_Slip = 0x00020000
    }
}
