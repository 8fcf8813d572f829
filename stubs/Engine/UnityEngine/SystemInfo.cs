// Stand-in for UnityEngine.SystemInfo and iPhoneUtils: facts about this machine; vibration only logs.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public sealed class SystemInfo
    {
        static string _id;

        public static string deviceModel { get { return Environment.OSVersion.VersionString; } }

        /// <summary>A stable id of this machine: SHA-1 of /etc/machine-id (or of the machine name), in hex.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (_id != null) return _id;
                string source = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                using (SHA1 sha = SHA1.Create())
                    _id = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(source))).Replace("-", "").ToLowerInvariant();
                return _id;
            }
        }
    }

    public sealed class iPhoneUtils
    {
        public static void Vibrate() { Debug.Log("Vibrate"); }
    }
}
