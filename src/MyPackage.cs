// SKELETON (to be replaced by issue 8)
namespace Package
{
    public class MyPackage
    {
        public static bool Pack11(string[] files, string zipFile, int level, string password, out string message)
        {
            message = "";
            return false;
        }
    }
}
