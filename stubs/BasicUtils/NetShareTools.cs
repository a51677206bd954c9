// Stand-in for the maker's BasicUtils library (not served by any registry). A network-share
// login cannot be had here: this only checks that the share's folder can be reached from this
// machine and says why not.
using System;
using System.IO;

namespace BasicUtils
{
    public static class NetShareTools
    {
        public static bool verifyLogin(string user, string pass, string host, string path, ref string msg)
        {
            if (string.IsNullOrWhiteSpace(user) || pass == null)
            {
                msg = "Korisničko ime ili lozinka za mrežni direktorijum nisu zadati.\n\r";
                return false;
            }
            string share = Path.Combine(host, path.TrimStart('\\', '/'));
            if (!Directory.Exists(share))
            {
                msg = "Mrežni direktorijum " + share + " nije dostupan.\n\r";
                return false;
            }
            return true;
        }
    }
}
