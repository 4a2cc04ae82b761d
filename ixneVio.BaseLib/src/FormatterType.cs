/*
 * Lists two serializer formatter choices, Binary and Soap, numbered from one.
 */
namespace ixneVio.BaseLib
{
    public enum FormatterType{
        Binary = 1,
        Soap = 2
    }
}
