/*
 * Entry option bit flags with one bit per member. They are held in a uint so that the top bit,
 * 0x80000000, fits.
 */
namespace Ras
{
    public enum EntryOptions : uint
    {
        /// <summary>
        /// Combine options with bitwise OR. The enum has no Flags attribute, so ToString on a
        /// combination returns the number rather than the member names.
        /// </summary>
        RASEO_UseCountryAndAreaCodes = 0x00000001U,
        RASEO_SpecificIpAddr = 0x00000002U,
        RASEO_SpecificNameServers = 0x00000004U,
        RASEO_IpHeaderCompression = 0x00000008U,
        RASEO_RemoteDefaultGateway = 0x00000010U,
        RASEO_DisableLcpExtensions = 0x00000020U,
        RASEO_TerminalBeforeDial = 0x00000040U,
        RASEO_TerminalAfterDial = 0x00000080U,
        RASEO_ModemLights = 0x00000100U,
        RASEO_SwCompression = 0x00000200U,
        RASEO_RequireEncryptedPw = 0x00000400U,
        RASEO_RequireMsEncryptedPw = 0x00000800U,
        RASEO_RequireDataEncryption = 0x00001000U,
        RASEO_NetworkLogon = 0x00002000U,
        RASEO_UseLogonCredentials = 0x00004000U,
        RASEO_PromoteAlternates = 0x00008000U,
        RASEO_SecureLocalFiles = 0x00010000U,
        RASEO_RequireEAP = 0x00020000U,
        RASEO_RequirePAP = 0x00040000U,
        RASEO_RequireSPAP = 0x00080000U,
        RASEO_Custom = 0x00100000U,
        RASEO_PreviewPhoneNumber = 0x00200000U,
        /// <summary>
        /// The sequence skips 0x00400000, and no member here uses that bit.
        /// </summary>
        RASEO_SharedPhoneNumbers = 0x00800000U,
        RASEO_PreviewUserPw = 0x01000000U,
        RASEO_PreviewDomain = 0x02000000U,
        RASEO_ShowDialingProgress = 0x04000000U,
        RASEO_RequireCHAP = 0x08000000U,
        RASEO_RequireMsCHAP = 0x10000000U,
        RASEO_RequireMsCHAP2 = 0x20000000U,
        RASEO_RequireW95MSCHAP = 0x40000000U,
        /// <summary>
        /// 0x80000000 is larger than int.MaxValue, which is why the underlying type is uint and not
        /// int.
        /// </summary>
        RASEO_CustomScript = 0x80000000U
    }
}
