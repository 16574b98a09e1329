/*
 * Enumerates object kinds numbered from 0; PRM_NUMBER_OF_OBJS, last at 11, equals how many members
 * precede it.
 */
namespace TalvoDor.PdfStructure;

public enum PrmObjectType
{
    PRM_UNKNOWN_OBJ = 0,
    PRM_NUL_OBJ,
    PRM_BOOL_OBJ,
    PRM_INT_OBJ,
    PRM_REAL_OBJ,
    PRM_NMBER_OBJ,
    PRM_STRING_OBJ,
    PRM_NAME_OBJ,
    PRM_ARRAY_OBJ,
    PRM_DICTIONARY_OBJ,
    PRM_INDIRECT_OBJ,
    PRM_NUMBER_OF_OBJS
}
