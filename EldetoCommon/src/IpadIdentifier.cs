/*
 * Writes a fixed string into identifier and returns that same string.
 */
namespace Eldeto.Common
{
    class IpadIdentifier
    {
        public static string GetIpadIdentifier (ref string identifier)
        {
            identifier = "IPAD_IDENTIFIER_PLACEHOLDER";
            return identifier;
        }

    }
}
