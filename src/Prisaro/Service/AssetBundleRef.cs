/*
 * Holds one asset bundle's url, version, CRC and dependency names, plus the loaded AssetBundle,
 * which stays null until something assigns it.
 */
using System.Collections.Generic;

namespace Prisaro.Service
{
    public class AssetBundleRef
    {
        public uint crc;
        public uint version;
        public UnityEngine.AssetBundle assetBundle;
        public string url = string.Empty;
        public List<string> dependencies = new List<string>();

        public AssetBundleRef(string url, uint version, uint crc, List<string> dependencies)
        {
            this.url = url;
            this.crc = crc;
            this.version = version;
            // The list passed in replaces the default empty list, so a null argument leaves
            // dependencies null.
            this.dependencies = dependencies;
        }
    }
}
