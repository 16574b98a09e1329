namespace TalvoDor.PdfStructure.Security;

/// <summary>
/// Where the signing time was taken from; stored in SigningTime_src. Declaration order sets the
/// values, so reordering changes the meaning.
/// </summary>
public enum SecKindOfSigningTime
{
    SEC_SIGNING_TIME_SYS = 0,
    SEC_SIGNING_TIME_M,
    SEC_SIGNING_TIME_SIGN,
    SEC_SIGNING_TIME_TS,
    /// <summary>Contents "signingTime" signed timestamp</summary>
    SEC_SIGNTM_KIND_SC,
    /// <summary>Contents "signingTime" unsigned timestamp</summary>
    SEC_SIGNTM_KIND_SU,
    /// <summary>Dic "M"</summary>
    SEC_SIGNTM_KIND_M
}
