/*
 * Loads asset bundles from a remote server into shared static state and unloads them on request.
 * Initialize asks the network service for the bundle index of the current platform. Its handler
 * fills the reference dictionary keyed by url and starts a coroutine that loads every bundle one
 * after another, then fires bundleDownloadDone and initialized. Each load uses the local cached
 * version when there is one. Otherwise it fetches a download url template, renews it once it has
 * expired, and downloads through WWW while reporting progress. The references, url, flags and
 * signals are static, so all instances share them with GetAssetBundle and UnloadAssetBundle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Source.View;
using Avocadow.Type;
using Prisaro.Parser;
using Prisaro.Type;
using Json.Parser;
using Ownion.Service;
using Signal;
using Debug = UnityEngine.Debug;

namespace Prisaro.Service
{
    /// <summary>
    /// <para>Service managing Asset Bundles.</para>
    /// <para> It loads bundles from the distant server and unloads them from memory when asked.</para>
    /// <para> The service works as follow.</para>
    /// <para> Initialization: the service requests all bundle references from the server.</para>
    /// <para> Main loop: the service iterates on the references list and loads each bundle in turn,</para>
    /// <para> from the local cache when it is there, otherwise from the server.</para>
    /// </summary>
    public class AssetBundleService : AbstractService
    {
        #region VARIABLES
        #region CONSTANTS
        /// <summary>
        /// Equals 86400 seconds. It is sent as the requested url lifetime and is also used to
        /// compute the local renewal time.
        /// </summary>
        static private readonly int UPDATE_ASSETBUNDLE_EXPIRATION = 24 * 60 * 60; // 1 day
        #endregion CONSTANTS
        /// <summary>
        /// Lower-cased name of the running platform, sent as the route argument of both requests.
        /// </summary>
        static readonly private string PLATFORM = UnityEngine.Application.platform.ToString().ToLower();

        private NetworkService _networkService;

        /// <summary>
        /// This flag, together with _assetBundleUrlExpiration, decides whether a new url must be
        /// fetched before a download.
        /// </summary>
        static private bool _assetBundleUrlReady = false;
        /// <summary>
        /// Download url template in which each "*" is replaced by environment, version and bundle
        /// path. It stays "*" until the first url response arrives.
        /// </summary>
        static private string _assetBundleUrl = "*";
        static private DateTime _assetBundleUrlExpiration;

        /// <summary>
        /// Bundle references keyed by url, filled by InitializeReferences and shared by all
        /// instances and the static methods.
        /// </summary>
        static private Dictionary<string, AssetBundleRef> _assetBundleRefs = new Dictionary<string, AssetBundleRef>();

        static private bool _isInitialized = false;
        private Dictionary<string, string> _parameters = new Dictionary<string, string>();

        /// <summary>
        /// Global version written by AssetBundleParser.Parse; it stays -1 until an index response
        /// has been parsed.
        /// </summary>
        static private int _bundleGlobalVersion = -1;
        /// <summary>
        /// Instance field that reflects only the most recent LoadAssetBundle call: it is true when
        /// that bundle was already cached.
        /// </summary>
        private bool _bundleCached;
        /// <summary>
        /// These signals are static, so listeners added through any instance hear events from every
        /// instance.
        /// </summary>
        static private Signal<bool> _initialized = new Signal<bool>();
        static private Signal<Tuple<float, int>> _bundleDownload = new Signal<Tuple<float, int>>();
        static private Signal<bool> _bundleDownloadStarted = new Signal<bool>();
        static private Signal<bool> _bundleDownloadDone = new Signal<bool>();
        static private Signal<Tuple<string, string>> _bundleDownloadError = new Signal<Tuple<string, string>>();
        #endregion VARIABLES

        #region GETTERS/SETTERS
        static public bool isInitialized
        {
            get { return _isInitialized; }
        }

        static public int bundleGlobalVersion
        {
            get { return _bundleGlobalVersion; }
        }

        public Signal<bool> initialized
        {
            get { return _initialized; }
        }

        public Signal<Tuple<float, int>> bundleDownload
        {
            get { return _bundleDownload; }
        }

        public Signal<bool> bundleDownloadStarted
        {
            get { return _bundleDownloadStarted; }
        }

        public Signal<bool> bundleDownloadDone
        {
            get { return _bundleDownloadDone; }
        }

        public Signal<Tuple<string, string>> bundleDownloadError
        {
            get { return _bundleDownloadError; }
        }

        public bool bundleCached
        {
            get { return _bundleCached; }
        }
        #endregion GETTERS/SETTERS

        #region ABSTRACTSERVICE_BEHAVIOUR

        override public void Start()
        {
        }

        override public void Stop()
        {
        }

        override public void Update()
        {
        }
        #endregion ABSTRACTSERVICE_BEHAVIOUR

        public void Initialize()
        {
            // Once initialized, no request is sent and listeners are told at once. Before that,
            // every call sends a new index request.
            if (!isInitialized)
            {
                _networkService = GetService<NetworkService>();
                _networkService.SendRequest(NetworkRouteName.ASSETBUNDLE_INDEX, new object[] { PLATFORM }, InitializeReferencesResponseHandler);
            }
            else
            {
                _initialized.Execute(true);
            }
        }

        void InitializeReferencesResponseHandler(JSON response)
        {
            // On failure only logs are written. _isInitialized stays false and initialized never
            // fires, so a later Initialize call tries again.
            if (InitializeReferences(response.serialized))
            {
                context.StartCoroutine(LoadAllBundles());
            }
            else
            {
                InGameLog.messages.Enqueue("[" + GetType() + "] Asset Bundle References cannot be loaded");
                Debug.LogError("[" + GetType() + "] Asset Bundle References cannot be loaded");
            }
        }

        void initializationDone()
        {
            _isInitialized = true;
            _initialized.Execute(true);
        }

        IEnumerator LoadAllBundles()
        {
            int counter = 0;

            // Bundles load strictly one at a time because each load coroutine is awaited. The
            // counter is the zero-based position used for progress reports.
            foreach (AssetBundleRef assetBundleRef in _assetBundleRefs.Values)
            {
                yield return context.StartCoroutine(LoadAssetBundle(assetBundleRef, counter));
                ++counter;
            }

            // Fires even when some bundles failed, since LoadAssetBundle reports errors without
            // stopping this loop.
            bundleDownloadDone.Execute(true);
            // _isInitialized is set only here, after every reference has been tried.
            initializationDone();
        }

        void InitializeReferencesErrorHandler(string error)
        {
            Debug.LogError("[" + GetType() + "] Error while loading Asset Bundle References : " + error);
        }

        bool InitializeReferences(string serializedData)
        {
            // The parser also writes _bundleGlobalVersion through the out argument.
            List<AssetBundleRef> references = AssetBundleParser.Parse(serializedData, out _bundleGlobalVersion);
            if (references != null)
            {
                for (int i = 0; i < references.Count; ++i)
                {
                    // Null references are skipped. For a repeated url the reference stored first
                    // wins, including one added by an earlier call.
                    if (references[i] != null && !_assetBundleRefs.ContainsKey(references[i].url))
                    {
                        _assetBundleRefs.Add(references[i].url, references[i]);
                    }
                }
                // Returns true for any non-null list, even an empty one, which loads nothing and
                // finishes at once.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null for an unknown url, and for a known bundle that is not loaded yet or was
        /// unloaded.
        /// </summary>
        static public UnityEngine.AssetBundle GetAssetBundle(string url)
        {
            AssetBundleRef assetBundleRef;
            if (_assetBundleRefs.TryGetValue(url, out assetBundleRef))
            {
                return assetBundleRef.assetBundle;
            }
            return null;
        }

        /// <summary>
        /// Does nothing for a bundle that is already loaded. A failed or unloaded bundle has a null
        /// assetBundle, so it is loaded again.
        /// </summary>
        public IEnumerator LoadAssetBundle(AssetBundleRef assetBundleRef, int counter)
        {
            // Load it if it's not in the global assetBundles cache
            if (assetBundleRef.assetBundle == null)
            {
                // Unity's cache must be ready before IsVersionCached is asked, so this polls once
                // per frame.
                while (!UnityEngine.Caching.ready)
                {
                    yield return null;
                }

                string url = assetBundleRef.url;
                string bundleUrl;
                if (!UnityEngine.Caching.IsVersionCached(url, (int)assetBundleRef.version))
                {
                    // A new url is fetched when none has arrived yet or the stored one has passed
                    // its local expiry. The flag is reset first, so the wait below holds until the
                    // response handler sets it again.
                    if (!_assetBundleUrlReady || _assetBundleUrlExpiration < DateTime.Now)
                    {
                        _assetBundleUrlReady = false;
                        // RequireAssetBundleUrl only sends the request; the url arrives later in
                        // RequireAssetBundleResponseHandler.
                        context.StartCoroutine(RequireAssetBundleUrl());
                        while (!_assetBundleUrlReady)
                        {
                            yield return null;
                        }
                    }
                    bundleUrl = _assetBundleUrl.Replace("*", NetworkService.GetEnvironmentName() + "/" + assetBundleRef.version + "/" + url);
                    _bundleCached = false;
                }
                else // If it's cached, load directly from the local file system
                {
                    // A cached bundle is opened with its bare url, and the version and crc still
                    // go to LoadFromCacheOrDownload.
                    bundleUrl = url;
                    _bundleCached = true;
                }
                using (UnityEngine.WWW www = UnityEngine.WWW.LoadFromCacheOrDownload(bundleUrl, (int)(assetBundleRef.version), assetBundleRef.crc))
                {
                    _bundleDownloadStarted.Execute(true);
                    // Progress is reported as the number of bundles finished so far plus the
                    // current progress, paired with the total number of references.
                    _bundleDownload.Execute(new Tuple<float, int>((float)counter, _assetBundleRefs.Count));

                    // Wait for download to complete
                    yield return null; // forces synchrone download to avoid displaying two DownloadBackground at the same time.
                    while (!www.isDone)
                    {
                        // Progress is polled every 0.1 seconds. For the third of four bundles at
                        // half progress, the signal carries (2.5, 4).
                        yield return new UnityEngine.WaitForSeconds(0.1f);
                        bundleDownload.Execute(new Tuple<float, int>(counter + www.progress, _assetBundleRefs.Count));
                    }

                    // If succeded, associate the AssetBundle object with the file Url
                    if (www.error == null)
                    {
                        // On success the bundle is stored on the shared reference, where
                        // GetAssetBundle finds it.
                        assetBundleRef.assetBundle = www.assetBundle;
                    }
                    else // Otherwise, report error
                    {
                        string error = "Error while downloading bundle " + assetBundleRef.url + System.Environment.NewLine + www.error.ToString() + System.Environment.NewLine;
                        // On error assetBundle stays null, listeners receive the url and the error
                        // text, and the loop goes on with the next bundle.
                        bundleDownloadError.Execute(new Tuple<string, string>(assetBundleRef.url.ToString(), www.error.ToString()));
                        UnityEngine.Debug.LogError("[" + GetType().ToString() + "] " + error); // STRIP_TEST
                    }
                }
            }
        }

        protected IEnumerator RequireAssetBundleUrl()
        {
            // Asks for a url valid for UPDATE_ASSETBUNDLE_EXPIRATION seconds. The single yield
            // hands control back to the caller's wait loop.
            _parameters["expiration"] = UPDATE_ASSETBUNDLE_EXPIRATION.ToString();
            _networkService.SendRequest(NetworkRouteName.ASSETBUNDLE_URL, new object[] { PLATFORM }, _parameters, RequireAssetBundleResponseHandler);
            yield return null;
        }

        protected void RequireAssetBundleResponseHandler(JSON response)
        {
            // The url field is cast to string, and the ready flag is set only after both the url
            // and the expiry are stored.
            _assetBundleUrl = (string)response.fields["url"];
            // The local expiry is 60 seconds shorter than the requested lifetime, so the url is
            // renewed 86400 - 60 = 86340 seconds after the response.
            _assetBundleUrlExpiration = DateTime.Now.AddSeconds(UPDATE_ASSETBUNDLE_EXPIRATION - 60);
            _assetBundleUrlReady = true;
        }

        /// <summary>
        /// This function unloads the bundle with the given url.
        /// Objects loaded from it are destroyed only when unloadAllObjects is true.
        /// </summary>
        /// <param name="url">url to the bundle in the main cache</param>
        public static void UnloadAssetBundle(string url, bool unloadAllObjects)
        {
            AssetBundleRef assetBundleRef;
            if (_assetBundleRefs.TryGetValue(url, out assetBundleRef))
            {
                // A known bundle that is not loaded is left as it is. Otherwise it is unloaded and
                // the reference is cleared, so LoadAssetBundle would load it again.
                if (assetBundleRef.assetBundle != null)
                {
                    assetBundleRef.assetBundle.Unload(unloadAllObjects);
                    assetBundleRef.assetBundle = null;
                }
            }
            else
            {
                // An unknown url is only logged, both to the in-game log and to the Unity console.
                InGameLog.messages.Enqueue("[AssetBundleService] Missing AssetBundle (" + url + ")");
                Debug.LogError("[AssetBundleService] Missing AssetBundle (" + url + ")"); // STRIP_TEST
            }
        }
    }
}
