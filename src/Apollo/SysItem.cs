/*
 * System item codes grouped by range: 1000s for settings, 2000 for the driver query and 3000s for
 * index queries. Most Get items are even, and the matching Set item is the next odd number.
 */
namespace Apollo
{
    public enum SysItem:short
    {
        GetSoftSeek = 1000,
        SetSoftSeek = 1001,
        GetExact = 1002,
        SetExact = 1003,
        GetTranslate = 1004,
        GetDeleted = 1006,
        PutOBuffer = 1007,
        GetOBuffer = 1008,
        SetOBuffer = 1009,
        GetStringtype = 1010,
        SetStringtype = 1011,
        GetDisableAuto = 1012,
        SetDisableAuto = 1013,
        SetOEMCollate = 1101,
        GetDUDENCollate = 1104,
        SetDUDENCollate = 1105,
        /// <summary>
        /// Here the Set value 1106 comes before the Get value 1107, the reverse of the other pairs.
        /// </summary>
        SetLimitCaseConv = 1106,
        GetLimitCaseConv = 1107,
        /// <summary>
        /// GetSecurity and GetRightsChecking share 1200, and the two Set names share 1201, so
        /// converting these values back to a name gives just one name of each pair.
        /// </summary>
        GetSecurity = 1200,
        GetRightsChecking = 1200,
        SetSecurity = 1201,
        SetRightsChecking = 1201,
        GetAddQuery = 1300,
        SetAddQuery = 1301,
        GetUseConditional = 1302,
        SetUseConditional = 1303,
        SetWriteBlobHdr = 1305,
        GetQueryRelaxFlag = 1306,
        SetQueryRelaxFlag = 1307,
        GetDriver = 2000,
        GetIndexCount = 3000,
        GetDescending = 3002,
        GetEmpty = 3004
    }
}
