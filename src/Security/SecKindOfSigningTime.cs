namespace TalvoDor.PdfStructure.Security
{
    /// <summary>
    /// Declaration order sets the values 0, 1 and 2, which SigningTime_src is cast to. Reordering
    /// changes the meaning.
    /// </summary>
    public enum SecKindOfSigningTime
    {
        /// <summary>Contents "signingTime" signed timestamp</summary>
        SEC_SIGNTM_KIND_SC,
        /// <summary>Contents "signingTime" unsigned timestamp</summary>
        SEC_SIGNTM_KIND_SU,
        /// <summary>Dic "M"</summary>
        SEC_SIGNTM_KIND_M,
        // Where the signing time was taken from, numbered 0 to 3; stored in SigningTime_src.
        SEC_SIGNING_TIME_SYS = 0,
        SEC_SIGNING_TIME_M,
        SEC_SIGNING_TIME_SIGN,
        SEC_SIGNING_TIME_TS
    };

}
