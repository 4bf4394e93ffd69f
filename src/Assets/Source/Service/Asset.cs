using Prisaro.Service;
using System.Collections.Generic;

namespace Assets.Source.Service
{
    // all assets accessible through AssetService (that includes assets loaded from code as well as ones loaded
    // from Resources thanks to the ResourcesParser service). New member variables can be added here to handle
    // more specific cases. For example a count can be added to manage assets used more than once.
    public class Asset<T> where T : class
    {
        /// <summary>
        /// Starts at 0 and nothing in this class changes it.
        /// </summary>
        public int count = 0;
        public AssetType type = AssetType.PREFAB_ASSET;
        public List<T> pool = new List<T>();
        /// <summary>
        /// Set only by the constructor and exposed read-only through the resource property.
        /// </summary>
        private T _resource = null;

        public Asset(T resource)
        {
            _resource = resource;
        }

        public T resource
        {
            get { return _resource; }
        }
    }
}
