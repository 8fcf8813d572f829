/*
 * Three SQL result forms, implicitly numbered 0 to 2 in declaration order.
 */
namespace JalraZo.Net
{
    public enum SqlResultType
    {
        DataReader,
        NonQuery,
        XmlReader
    }
}
