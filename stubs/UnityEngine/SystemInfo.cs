// Stand-in for the Unity engine: SystemInfo. deviceUniqueIdentifier is made once per data folder
// (a random id kept in the file "device_id" in Application.persistentDataPath), so it is stable
// for one data folder and differs between folders.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class SystemInfo
    {
        static readonly object s_Lock = new object();
        static string s_Id, s_IdDir;

        public static string deviceUniqueIdentifier
        {
            get
            {
                lock (s_Lock)
                {
                    string dir = Application.persistentDataPath;
                    if (s_Id != null && s_IdDir == dir) return s_Id;
                    string path = Path.Combine(dir, "device_id");
                    string id = File.Exists(path) ? File.ReadAllText(path).Trim() : null;
                    if (string.IsNullOrEmpty(id))
                    {
                        id = Guid.NewGuid().ToString("N");
                        Directory.CreateDirectory(dir);
                        File.WriteAllText(path, id);
                    }
                    s_Id = id;
                    s_IdDir = dir;
                    return id;
                }
            }
        }
    }
}
