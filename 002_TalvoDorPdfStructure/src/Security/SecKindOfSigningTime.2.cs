namespace TalvoDor.PdfStructure.Security;

/// <summary>
/// Where the signing time was taken from, numbered 0 to 3; stored in SigningTime_src.
/// </summary>
public enum SecKindOfSigningTime
{
    SEC_SIGNING_TIME_SYS = 0,
    SEC_SIGNING_TIME_M,
    SEC_SIGNING_TIME_SIGN,
    SEC_SIGNING_TIME_TS
}
