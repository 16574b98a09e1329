/*
 * Collects numeric result codes into one int-backed enum, with zero for success and negative
 * values for failures. Names fall into families: most STC_ codes sit just above int.MinValue, MLP_
 * codes are small negatives, EXN_ and STM_ codes sit in short runs of their own, and most SIG_
 * values lie between -1610612703 and -1610600351. Many names share a value within and across
 * families, so comparing by value treats them as identical, while Enum.ToString on such a value
 * may print any of its names.
 */
namespace TalvoDor.PdfStructure;

public enum error
{
    /// <summary>
    /// STC_NO_ERROR and MLP_NO_ERROR are both 0, which is also default(error), so an unset field of
    /// this type reads as success; casting an int that matches no member still yields an error
    /// value, and only Enum.IsDefined tells the two apart.
    /// </summary>
    STC_NO_ERROR =  0,
    /// <summary>
    /// Most STC_ values equal int.MinValue plus the magnitude of the MLP_ code with the same
    /// suffix: for ALREADY_INITIALIZED, -2147483648 + 1 gives -2147483647, while
    /// MLP_ALREADY_INITIALIZED is -1.
    /// </summary>
    STC_ALREADY_INITIALIZED	            = -2147483647,
    STC_NOT_INITIALIZED	                = -2,
    /// <summary>
    /// STC_INIT_FILE_OPEN_ERROR and STC_INIT_DATA_LOAD_ERROR share one value, so a switch cannot
    /// list both as separate case labels and the name printed for that value is not fixed.
    /// </summary>
    STC_INIT_FILE_OPEN_ERROR	        = -2147483645,
    STC_INIT_DATA_LOAD_ERROR	        = -2147483645,
    STC_LICENSE_ERROR	                = -4,
    STC_ALREADY_OPENED	                = -2147483643,
    STC_FILE_OPEN_ERROR	                = -2147483642,
    /// <summary>
    /// STC_FILE_IS_NOT_PDF and STC_UNRECOGNIZED_FILE are one value, so a test for either matches
    /// both.
    /// </summary>
    STC_FILE_IS_NOT_PDF	                = -2147483641,
    STC_UNRECOGNIZED_FILE = -2147483641,
    STC_FILE_NOT_DECRYPTED	            = -2147483640,
    STC_FILE_NOT_OPENED	                = -2147483639,
    /// <summary>
    /// STC_OPEN_ERROR and STC_FILE_COULDNT_CREATE are also one value, so the code alone cannot tell
    /// which of the two named failures occurred.
    /// </summary>
    STC_OPEN_ERROR	                    = -2147483638,
    STC_FILE_COULDNT_CREATE	            = -2147483638,
    STC_PDF_PARSE_ERROR	                = -2147483637,
    STC_PDF_HAS_NOT_PAGE	            = -2147483636,
    STC_INVALID_PAGE_NUMBER	            = -2147483635,
    STC_INVALID_RESOLUTION	            = -2147483634,
    STC_INVALID_QUALITY	                = -2147483633,
    STC_NO_OUTPUT_FILE	                = -2147483632,
    STC_TOO_LARGE_PIXEL	                = -2147483631,
    STC_DRAW_ERROR	                    = -2147483630,
    STC_MEMORY_ERROR	                = -2147483628,
    STC_INVALID_ARG_VALUE	            = -2147483626,
    STC_INVALID_PICT_TYPE	            = -2147483625,
    STC_INVALID_CMD	                    = -2147483624,
    STC_NO_DATA	                        = -2147483623,
    STC_FAIL_TO_GET_PAGE	            = -2147483621,
    STC_INVALID_DATA	                = -2147483618,
    STC_NO_LICENSE_KEY	                = -2147483617,
    STC_UNUSABLE_LICENSE	            = -2147483616,
    STC_EXPIRED_LICENSE	                = -2147483615,
    STC_ILLEGAL_OS_LICENSE	            = -2147483614,
    STC_OUT_OF_BOUND	                = -2147483613,
    /// <summary>
    /// The two color profile names share a value, like the MLP_ pair at -36 below.
    /// </summary>
    STC_COLOR_PROFILE_NOT_FOUND	        = -2147483612,
    STC_COLOR_PROFILE_LOAD_ERROR	    = -2147483612,
    STC_INVALID_VER_COLOR_PROFILE	    = -2147483611,
    STC_INVALID_COLOR_PROFILE	        = -2147483610,
    STC_FAIL_TO_COUNT_PAGES	            = -2147483609,
    STC_INVALID_PDF_VERSION	            = -2147483608,
    STC_FONT_NOT_FOUND	                = -2147483607,
    STC_ALT_FONT_NOT_FOUND	            = -2147483606,
    STC_FONT_FILE_NOT_OPENED	        = -2147483605,
    STC_FONT_NOT_LOADED	                = -2147483604,
    STC_GLYPH_NOT_FOUND	                = -2147483597,
    STC_UNAVAILABLE_CMD	                = -2147483587,
    STC_CMS_CANT_BE_UNUSED	            = -2147483586,
    STC_FILE_NOT_EXISTS	                = -2147483585,
    STC_EXN_IS_RUNNING	                = -2147483584,
    STC_FAIL_TO_CREATE_PICT	            = -2147483583,
    STC_HAS_NOT_ENOUGH_MEMORY	        = -2147483582,
    STC_OTHER_IFS_ARE_RUNNING	        = -2147483581,
    STC_FILE_ALREADY_EXISTS	            = -2147483580,
    /// <summary>
    /// STC_DLL_NOT_FOUND follows the same offset rule with a larger gap: -2147483648 + 501 gives
    /// -2147483147, matching MLP_DLL_NOT_FOUND at -501.
    /// </summary>
    STC_DLL_NOT_FOUND                   = -2147483147,

    /// <summary>
    /// The XMP codes keep the offset rule: MLP_XMP_INVALID_NS_URI is -75 and this value is
    /// -2147483648 + 75.
    /// </summary>
    STC_XMP_INVALID_NS_URI	            = -2147483573,
    STC_XMP_PROPERTY_NOT_EXIST	        = -2147483572,
    STC_XMP_NOT_SIMPLE_PROPERTY	        = -2147483567,
    STC_XMP_NOT_ARRAY_PROPERTY	        = -2147483566,
    STC_XMP_ARRAY_HAS_NO_ITEM	        = -2147483565,
    STC_XMP_TOO_BIG_ARRAY_INDEX	        = -2147483564,
    STC_XMP_INVALID_ARRAY_INDEX	        = -2147483563,
    STC_XMP_NOT_STRUCT_PROPERTY	        = -2147483562,
    STC_XMP_FEILD_NOT_EXITS	            = -2147483561,
    STC_XMP_ARRAY_IS_ALTERNATE	        = -2147483560,
    STC_XMP_ARRAY_NOT_ALTERNATE	        = -2147483559,
    STC_XMP_COULDNT_DELETE_ITEM	        = -2147483558,
    STC_XMP_ERROR	                    = -2147483557,
    
    /// <summary>
    /// STC_XMP_NO_PROP_VALUE repeats the value of STC_XMP_PROPERTY_NOT_EXIST, so the two names
    /// cannot be told apart at run time.
    /// </summary>
    STC_XMP_NO_PROP_VALUE	            = -2147483572,
    STC_XMP_INVALID_DATE	            = -2147483535,
    
    /// <summary>
    /// These XMP field codes form a separate block near -2147482347, again int.MinValue plus the
    /// matching MLP_ magnitude, 1301 for NO_TITLE.
    /// </summary>
    STC_XMP_NO_TITLE	            	= -2147482347,
    STC_XMP_NO_CREATOR	                = -2147482346,
    STC_XMP_NO_DESCRIPTION	            = -2147482345,
    STC_XMP_NO_SUBJECT	                = -2147482344,
    STC_XMP_NO_KEYWORDS	                = -2147482343,
    STC_XMP_NO_RIGHTS	                = -2147482335,
    
    /// <summary>
    /// EXN_INVALID_CMD, EXN_UNAVAILABLE_CMD and EXN_IS_RUNNING reuse STC_ values; only the EXN_
    /// codes from -2147481646 to -2147481641 belong to this family alone.
    /// </summary>
    EXN_INVALID_CMD	                    = -2147483624,
    EXN_UNAVAILABLE_CMD	                = -2147483587,
    EXN_IS_RUNNING	                    = -2147483584,
    EXN_NOT_INITIALIZED	                = -2147481646,
    EXN_ALREADY_INITIALIZED	            = -2147481645,
    EXN_HAS_BEEN_STARTED	            = -2147481644,
    EXN_PAGE_NOT_OPENED	                = -2147481643,
    EXN_COULDNOT_EXTRACT	            = -2147481642,
    EXN_OBJECT_HAS_NO_ITEM	            = -2147481641,
    
    /// <summary>
    /// STM_INVALID_CMD is the same value as STC_INVALID_CMD, EXN_INVALID_CMD and SIG_INVALID_CMD,
    /// so a check for any one of the four accepts all of them.
    /// </summary>
    STM_INVALID_CMD	                    = -2147483624,
    STM_IS_NOT_BEGIN	                = -2147480672,
    STM_IS_NOT_END	                    = -2147480671,
    STM_NO_STAMP_INFO	                = -2147480644,
    STM_NO_STAMP_NAME	                = -2147480643,
    STM_FONT_NOT_FOUND	                = -2147480703,
    /// <summary>
    /// MLP_CANNOT_SAVE and STC_CANNOT_SAVE are both -2147480641, so this MLP_ name is not a small
    /// negative number like the rest of its family.
    /// </summary>
    MLP_CANNOT_SAVE  	                = -2147480641,
    STC_CANNOT_SAVE  	                = -2147480641,
    
    /// <summary>
    /// The first three SIG_ names reuse the STC_ values for the no-page, invalid-argument and
    /// invalid-command results; the codes only SIG_ names use start at -1610612703.
    /// </summary>
    SIG_DOCUMENT_HAS_NO_PAGE	        = -2147483636,
    SIG_INVALID_ARG_VALUE	            = -2147483626,
    SIG_INVALID_CMD	                    = -2147483624,
    SIG_FILE_IS_NEWLY_CREATED	        = -1610612703,
    SIG_DOCUMENT_ALREADY_MODIFIED	    = -1610612702,
    SIG_INVALID_SIGN_OBJECT	            = -1610612701,
    SIG_INVALID_SIGNATURE	            = -1610612700,
    SIG_INVALID_CERTIFICATE	            = -1610612699,
    SIG_COULDNT_SIGN	                = -1610612698,
    SIG_ENCRYPTED_DOCUMENT	            = -1610612687,
    
    /// <summary>
    /// SIG_SECURE_ERROR, SIG_CERT_ERROR, SIG_SIGNATURE_ERROR, SIG_TIMESTAMP_ERROR and
    /// SIG_VERIFY_ERROR are each the lowest value of their block, with the block's other codes a
    /// little above.
    /// </summary>
    SIG_SECURE_ERROR	                = -1610608640,
    SIG_SECURE_COULDNT_OPEN	            = -1610608639,
    SIG_SECURE_NOT_BEGIN	            = -1610608637,
    SIG_SECURE_NOT_SIGNED	            = -1610608636,
    SIG_SECURE_NOT_SAVED	            = -1610608635,
    SIG_SECURE_ALREADY_OPENED	        = -1610608624,
    SIG_SECURE_ALREADY_SAVED	        = -1610608623,
    SIG_SECURE_ALREADY_SIGNED	        = -1610608622,
    SIG_SECURE_VERSION_IS_CURRENT	    = -1610608607,
    SIG_SECURE_VERSION_IS_SIGNING	    = -1610608606,
    
    SIG_CERT_ERROR	                    = -1610604544,
    SIG_CERT_NOT_SPECIFIED	            = -1610604543,
    SIG_CERT_STORE_COULDNT_OPEN	        = -1610604542,
    SIG_CERT_NOT_FOUND	                = -1610604541,
    SIG_CERT_INVALID_NAME	            = -1610604540,
    SIG_CERT_INVALID_TIME	            = -1610604538,
    SIG_CERT_IS_REVOKED	                = -1610604537,
    SIG_CERT_INVALID_USAGE	            = -1610604536,
    SIG_CERT_INVALID_SIGNATURE	        = -1610604535,
    SIG_CERT_ROOT_IS_NOT_TRUSTED	    = -1610604534,
    SIG_CERT_UNKNOWN_REVOCATION_STATUS	= -1610604533,
    SIG_CERT_TRUST_CHAIN_IS_CYCLIC	    = -1610604532,
    SIG_CERT_INVALID_EXTENSION	        = -1610604531,
    SIG_CERT_IS_NOT_TRUSTED	            = -1610604530,
    SIG_CERT_INCOMPRETE_CHAIN	        = -1610604528,
    
    /// <summary>
    /// SIG_SECT_ codes have no _ERROR base member; they run from -1610600443 to -1610600351 with
    /// gaps between them.
    /// </summary>
    SIG_SECT_NO_SIGNATURE_OBJECT	    = -1610600443,
    SIG_SECT_INVALID_BYTE_RANGE	        = -1610600442,
    SIG_SECT_INVALID_START_RANGE	    = -1610600441,
    SIG_SECT_NOT_ENOUGH_SIGNED_RANGE	= -1610600440,
    SIG_SECT_COULDNT_CALCULATE_HASH	    = -1610600398,
    SIG_SECT_INVALID_HASH_LENGTH	    = -1610600396,
    SIG_SECT_INVALID_SIGN_HASH_VALUE	= -1610600394,
    SIG_SECT_INVALID_TS_HASH_VALUE	    = -1610600393,
    SIG_SECT_MESSAGE_ERROR	            = -1610600384,
    SIG_SECT_COULDNT_GET_CERTIFICATE	= -1610600382,
    SIG_SECT_MSG_IS_NOT_SIGNED_DATA	    = -1610600381,
    SIG_SECT_INVALID_SIGN_SIGNATURE	    = -1610600380,
    SIG_SECT_INVALID_TS_SIGNATURE	    = -1610600379,
    SIG_SECT_NO_REVOCATION_INFORMATION	= -1610600351,
    
    /// <summary>
    /// These SIG_CERT_TRUST_ codes form their own run upward by one from -1610612191, apart from
    /// the SIG_CERT_ block above, and SIG_CERT_STORE_ERROR sits a little above them at -1610612095.
    /// </summary>
    SIG_CERT_TRUST_IS_NOT_TIME_VALID	                = -1610612191,
    SIG_CERT_TRUST_IS_REVOKED	                        = -1610612190,
    SIG_CERT_TRUST_IS_NOT_SIGNATURE_VALID	            = -1610612189,
    SIG_CERT_TRUST_IS_NOT_VALID_FOR_USAGE	            = -1610612188,
    SIG_CERT_TRUST_IS_UNTRUSTED_ROOT	                = -1610612187,
    SIG_CERT_TRUST_REVOCATION_STATUS_UNKNOWN	        = -1610612186,
    SIG_CERT_TRUST_IS_CYCLIC	                        = -1610612185,
    SIG_CERT_TRUST_IS_PARTIAL_CHAIN	                    = -1610612184,
    SIG_CERT_TRUST_CTL_IS_NOT_TIME_VALID	            = -1610612183,
    SIG_CERT_TRUST_CTL_IS_NOT_SIGNATURE_VALID	        = -1610612182,
    SIG_CERT_TRUST_CTL_IS_NOT_VALID_FOR_USAGE	        = -1610612181,
    SIG_CERT_TRUST_IS_OFFLINE_REVOCATION                = -1610612180,
    SIG_CERT_STORE_ERROR                                = -1610612095,
    
    SIG_SIGNATURE_ERROR	                = -1610611968,
    SIG_SIGNATURE_NOT_SPECIFIED	        = -1610611966,
    
    SIG_TIMESTAMP_ERROR	                = -1610611712,
    SIG_TIMESTAMP_NOT_ATHENTICATED	    = -1610611711,
    SIG_TIMESTAMP_COLDNT_GET	        = -1610611710,
    SIG_TIMESTAMP_TOO_LERGE	            = -1610611709,
    SIG_TIMESTAMP_NOT_FOUND	            = -1610611708,
    SIG_TIMESTAMP_ACCESS_ERROR	        = -1610611584,
    SIG_TIMESTAMP_STATUS_ERROR	        = -1610611583,
    SIG_INVALID_TIMESTAMP	            = -1610611552,
    SIG_TIMESTAMP_ALGORITHM_ERROR	    = -1610611551,
    SIG_TIMESTAMP_HASH_ERROR	        = -1610611550,
    
    SIG_VERIFY_ERROR	                = -1610611200,
    SIG_VERIFY_NOT_DONE	                = -1610611199,
    SIG_VERIFY_NOT_SIGNED	            = -1610611198,
    SIG_VERIFY_NO_CERTIFICATE	        = -1610611197,
    
    /// <summary>
    /// Apart from MLP_CANNOT_SAVE, MLP_ codes are small negative numbers counting down from -1,
    /// with the XMP ones reaching -1313; MLP_NO_ERROR is 0 like STC_NO_ERROR.
    /// </summary>
    MLP_NO_ERROR  =  0,
    MLP_ALREADY_INITIALIZED  = -1,
    MLP_NOT_INITIALIZED  = -2,
    /// <summary>
    /// MLP_INIT_FILE_OPEN_ERROR and MLP_INIT_DATA_LOAD_ERROR share -3, matching the shared STC_
    /// pair.
    /// </summary>
    MLP_INIT_FILE_OPEN_ERROR  = -3,
    MLP_INIT_DATA_LOAD_ERROR  =  -3,
    
    MLP_LICENSE_ERROR  = -4,
    MLP_ALREADY_OPENED  = -5,
    MLP_FILE_OPEN_ERROR  = -6,            
    MLP_FILE_IS_NOT_PDF  = -7,
    MLP_FILE_NOT_DECRYPTED  = -8,
    MLP_FILE_NOT_OPENED  = -9,        
    /// <summary>
    /// MLP_OPEN_ERROR and MLP_FILE_COULDNT_CREATE share -10, as their STC_ forms share one value.
    /// </summary>
    MLP_OPEN_ERROR  =  -10,
    MLP_FILE_COULDNT_CREATE  =  -10,
    MLP_PDF_PARSE_ERROR  = -11,
    MLP_PDF_HAS_NOT_PAGE  =   -12,
    MLP_INVALID_PAGE_NUMBER  = -13,
    MLP_INVALID_RESOLUTION  =  -14,
    MLP_INVALID_QUALITY  =   -15,
    MLP_NO_OUTPUT_FILE  =  -16,
    MLP_TOO_LARGE_PIXEL  =  -17,        
    MLP_DRAW_ERROR= -18,
    MLP_MEMORY_ERROR  =   -20,
    /// <summary>
    /// MLP_INVALID_CANVAS_SIZE at -21 has no STC_ counterpart; the STC_ codes go from int.MinValue
    /// + 20 straight to int.MinValue + 22.
    /// </summary>
    MLP_INVALID_CANVAS_SIZE = -21,
    MLP_INVALID_ARG_VALUE  =  -22,
    MLP_INVALID_PICTURE_TYPE  =   -23,
    MLP_INVALID_CMD  =    -24,
    MLP_NO_DATA=   -25,
    MLP_FAIL_TO_GET_PAGE  =  -27,
    MLP_INVALID_DATA  =   -30,
    MLP_NO_LICENSE_KEY  =  -31,
    MLP_UNUSABLE_LICENSE  =  -32,
    MLP_EXPIRED_LICENSE  =  -33,
    MLP_ILLEGAL_OS_LICENSE  =  -34,
    /// <summary>
    /// MLP_ILLEGAL_OS_LICENSE and MLP_ILLIGUL_OS_LICENSE are both -34, so either name works in a
    /// comparison.
    /// </summary>
    MLP_ILLIGUL_OS_LICENSE  =  -34,
    MLP_OUT_OF_BOUND  =    -35,
    MLP_COLOR_PROFILE_NOT_FOUND  =  -36,
    MLP_COLOR_PROFILE_LOAD_ERROR  =-36,
    MLP_INVALID_VER_COLOR_PROFILE  =   -37,
    MLP_INVALID_COLOR_PROFILE  =   -38,
    MLP_FAIL_TO_COUNT_PAGES  =  -39,
    MLP_INVALID_PDF_VERSION  =  -40,
    MLP_FONT_NOT_FOUND  =  -41,
    MLP_ALT_FONT_NOT_FOUND  =  -42,
    MLP_FONT_FILE_NOT_OPENED  =    -43,
    MLP_FONT_NOT_LOADED  =  -44,
    MLP_GLYPH_NOT_FOUND  =  -51,
    
    MLP_UNAVAILABLE_CMD  =    -61,
    /// <summary>
    /// MLP_CMS_IS_UNUSED at -62 lines up with STC_CMS_CANT_BE_UNUSED, whose value is int.MinValue +
    /// 62, though the names differ.
    /// </summary>
    MLP_CMS_IS_UNUSED    =-62,
    MLP_FILE_NOT_EXISTS  =    -63,
    MLP_EXN_IS_RUNNING    =    -64,
    MLP_FAIL_TO_CREATE_PICT    = -65,
    /// <summary>
    /// MLP_DLL_NOT_FOUND at -501 sits out of numeric order among its neighbours; only the values
    /// carry meaning, not the order of members.
    /// </summary>
    MLP_DLL_NOT_FOUND    = -501,
    MLP_XMP_INVALID_NS_URI    =  -75,
    MLP_XMP_PROPERTY_NOT_EXIST    =  -76,
    MLP_XMP_NOT_SIMPLE_PROPERTY    =  -81,
    MLP_XMP_NOT_ARRAY_PROPERTY    =  -82,
    MLP_XMP_ARRAY_HAS_NO_ITEM    =  -83,
    MLP_XMP_TOO_BIG_ARRAY_INDEX    =  -84,
    MLP_XMP_INVALID_ARRAY_INDEX    =  -85,
    MLP_XMP_NOT_STRUCT_PROPERTY    =  -86,
    MLP_XMP_FEILD_NOT_EXITS    =  -87,

    MLP_XMP_ERROR    =  -91,   
    /// <summary>
    /// MLP_XMP_NO_PROP_VALUE equals MLP_XMP_PROPERTY_NOT_EXIST at -76, mirroring the STC_ pair.
    /// </summary>
    MLP_XMP_NO_PROP_VALUE    =  -76,    
    MLP_XMP_INVALID_DATE     =  -113,
    /// <summary>
    /// The XMP field codes jump to -1301 through -1305 and then -1313, leaving -1306 to -1312
    /// unassigned.
    /// </summary>
    MLP_XMP_NO_TITLE     =  -1301,
    MLP_XMP_NO_CREATOR     =  -1302,
    MLP_XMP_NO_DESCRIPTION     =  -1303,
    MLP_XMP_NO_SUBJECT     =  -1304,
    MLP_XMP_NO_KEYWORDS     =  -1305,
    MLP_XMP_NO_RIGHTS     =  -1313,
}
