using SolviTec.AAA;
using System;
using System.IO;

namespace SolviTec.FileIO {
    public class FileUtils {

        #region Datoteke
        /// <summary>
        /// Builds the name under the configured data path.
        /// </summary>
        public static string incrementFileName(string filename, DateTime date) {
            string path = Preferences.dataPath;
            return incrementFileName(path, filename, date);
        }

        /// <summary>
        /// Returns a full path named "name station yyyyMMdd HHmmss.ext" that does not exist yet.
        /// Returns null if anything throws, for example with an empty path.
        /// </summary>
        public static string incrementFileName(string path, string filename, DateTime date) {
            int index = 0;
            int i = 0;
            string ret = null;
            string ext = "";
            string name = "";
            string newFileName;

            try {
                //sprecavanje greski kod pravljenja putanje
                if (path.Substring(path.Length - 1) != "\\") {
                    // Ensures a backslash separator between the folder and the file name.
                    path = path + "\\";
                }

                index = filename.LastIndexOf('.');
                // Requires index > 0, so a name starting with its only dot, such as ".cfg", is
                // treated as having no extension.
                if (index > 0) {
                    ext = filename.Substring(index);
                    name = filename.Substring(0, index);
                } else {
                    name = filename;
                }
                // Only the date goes through the format placeholder; path and name are
                // concatenated, so braces in them are kept as they are.
                name = path + BasicUtils.FileSystemUtils.cleanupFileName(name) + " " + AppCredentials.stationID.ToString() + string.Format(" {0:yyyyMMdd HHmmss}", date);
                newFileName = name + ext;
                if (System.IO.File.Exists(newFileName)) {
                    //dok  ime na
                    //datoteka postoi, 
                    while (System.IO.File.Exists(newFileName)) {
                        // Counter suffixes start at (0) and increase until a free name is found.
                        // The check and a later file creation are not atomic.
                        newFileName = name + "(" + i++ + ")" + ext;
                    }
                } // else: slobodno je ovo ime
                ret = newFileName;
            } catch (Exception) {
                ret = null;
            }
            return ret;
        }
        #endregion
    }
}
