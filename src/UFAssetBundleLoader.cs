/*
 * Manages one downloadable asset bundle of text data. Until a successful local cache is recorded,
 * Awake loads the bundle shipped inside the app package into Unity's bundle cache. Start reads a
 * version number from the remote bundle and caches the remote copy if it is newer. On request, the
 * loader opens the bundle at localVersion and hands a named TextAsset to a callback. All
 * coroutines wait on and take one isLoadingAssetBundle flag, so only one bundle is open at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UFAssetBundleLoader : UFSingleton<UFAssetBundleLoader>
{
    #region Variables
    public static string LOCAL_ASSETBUNDLE_PATH;
    /// <summary>
    /// CheckAssetBundleVersion fetches this bundle in full just to read its version file, and
    /// CacheAssetbundleFromServer caches it once that version is newer.
    /// </summary>
    public static string SERVER_ASSETBUNDEL_PATH = "http://assets.example/down/zombidown/ab_zombie.assetsbundle";
    /// <summary>
    /// Lowercase full asset path, the form in which asset names inside a bundle are matched.
    /// </summary>
    public static string SERVER_VERSION_FILE_NAME = "assets/resources/data/version/zombieab_version.txt";

    bool isLoadingAssetBundle;
    #endregion

    #region Properties
    private bool cacheAssetbundleToLocal
    {
        get
        {
            return PlayerPrefs.GetInt("AlreadyCacheAssetbundleToLocal", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("AlreadyCacheAssetbundleToLocal", value ? 1 : 0);
        }
    }

    /// <summary>
    /// Defaults to 1 until a server copy has been cached, and only CacheAssetbundleFromServer
    /// raises it, after a successful download.
    /// </summary>
    private int localVersion
    {
        get
        {
            return PlayerPrefs.GetInt("AssetBundleLocalVersion", 1);
        }
        set
        {
            PlayerPrefs.SetInt("AssetBundleLocalVersion", value);
        }
    }
    #endregion

    #region Events
    public static event Action<TextAsset> OnAssetBundleLoaded;
    #endregion

    #region LifeCycle
    void Awake()
    {
        Initial();
    }

    void Start()
    {
        StartCoroutine(CheckAssetBundleVersion());
        DontDestroyOnLoad(gameObject);
    }


    #endregion

    #region Methods
    #region Private
    void Initial()
    {
        // Builds a jar:file URL that points inside the application's package at the packaged
        // bundle.
        LOCAL_ASSETBUNDLE_PATH = "jar:file://" + Application.dataPath + "!/assets/AssetBundle/Android/ab_zombie.assetsbundle";
        if (!cacheAssetbundleToLocal)
        {
            StartCoroutine(CacheAssetbundleFromLocal());
        }
    }

    IEnumerator CacheAssetbundleFromLocal()
    {
        // Waiting and then setting the flag happen in the same step with no yield between, so on
        // Unity's single main thread two coroutines cannot both pass the wait.
        while (isLoadingAssetBundle)
        {
            yield return new WaitForFixedUpdate();
        }
        OnLoadAssetBundle();
        Debug.Log(LOCAL_ASSETBUNDLE_PATH);
        // Caches the packaged bundle under version 0. The flag is set only when the download
        // finishes without error, so a failed attempt is retried on the next launch.
        WWW bundle = WWW.LoadFromCacheOrDownload(LOCAL_ASSETBUNDLE_PATH,0);
        yield return bundle;
        if (bundle.isDone && bundle.error == null)
        {
            cacheAssetbundleToLocal = true;
        }
        if (bundle.error == null && bundle.assetBundle != null)
        {
            bundle.assetBundle.Unload(false);
        }
        OnUnloadAssetBundle();
    }


    #endregion

    /// <summary>
    /// 检查服务器AssetBundle版本
    /// </summary>
    IEnumerator CheckAssetBundleVersion()
    {
        Debug.Log("检查AssetBundle版本");
        // With no network, it returns before taking the flag, so other coroutines are not blocked.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("无网络连接");
            yield break;
        }

        int _localVersion = localVersion;
        int _serverVersion = -1;

        while (isLoadingAssetBundle)
        {
            yield return new WaitForFixedUpdate();
        }

        OnLoadAssetBundle();

        WWW bundle = null;
        try
        {
            bundle = new WWW(SERVER_ASSETBUNDEL_PATH);
        }
        catch (Exception e)
        {
            Debug.LogError("获取服务器版本信息出现错误:" + e.Message);
            OnUnloadAssetBundle();
            yield break;
        }


        yield return bundle;
        if (bundle.isDone && bundle.error == null)
        {
            // The text is split on ':' and the second field is parsed, so a file reading version:3
            // gives 3.
            TextAsset version_file = (TextAsset)bundle.assetBundle.LoadAsset(SERVER_VERSION_FILE_NAME);
            if (version_file != null)
            {
                string[] versions = version_file.text.Split(new char[] { ':' });
                _serverVersion = int.Parse(versions[1]);
                Debug.Log("服务器版本:" + _serverVersion);
            }
        }
        if (bundle.error == null && bundle.assetBundle != null)
        {
            bundle.assetBundle.Unload(false);
        }
        OnUnloadAssetBundle();

        // -1 means no version was read, and an equal or lower server version leaves the cache as
        // it is.
        if (_serverVersion != -1 && _serverVersion > _localVersion)
        {
            Debug.Log("服务器版本大于当前,更新AssetBundle");
            StartCoroutine(CacheAssetbundleFromServer(_serverVersion));
        }
    }

    IEnumerator CacheAssetbundleFromServer(int _version)
    {
        while (isLoadingAssetBundle)
        {
            yield return new WaitForFixedUpdate();
        }

        OnLoadAssetBundle();
        // localVersion is raised only when this download completes without error, so a failed
        // download is retried by the next version check.
        WWW bundle = WWW.LoadFromCacheOrDownload(SERVER_ASSETBUNDEL_PATH, _version);
        yield return bundle;
        if (bundle.isDone && bundle.error == null)
        {
            Debug.Log("【Assetbundle服务器缓存完成】");
            localVersion = _version;
        }
        if (bundle.error == null && bundle.assetBundle != null)
        {
            bundle.assetBundle.Unload(false);
        }
        OnUnloadAssetBundle();
    }

    public void LoadDataFromServerAssetBundle(string fileName, Action<TextAsset> callback)
    {
        StartCoroutine(_LoadDataFromServerAssetBundle(fileName, callback));
    }

    IEnumerator _LoadDataFromServerAssetBundle(string fileName, Action<TextAsset> callback)
    {
        while (isLoadingAssetBundle)
        {
            yield return new WaitForFixedUpdate();
        }

        OnLoadAssetBundle();

        // Asset names in a bundle are lowercase full paths, so Level1.txt becomes
        // assets/resources/data/level1.txt before the exact match below.
        fileName = fileName.ToLower();
        fileName = "assets/resources/data/" + fileName;
        WWW bundle;
        bundle = WWW.LoadFromCacheOrDownload(LOCAL_ASSETBUNDLE_PATH, localVersion);
        yield return bundle;
        if (bundle.isDone && bundle.error == null)
        {
            Debug.Log(LOCAL_ASSETBUNDLE_PATH);
            string[] assetNames = bundle.assetBundle.GetAllAssetNames();

            bool isFileExist = false;
            for (int i = 0; i < assetNames.Length; ++i)
            {
                if (fileName == assetNames[i])
                {
                    isFileExist = true;
                    break;
                }
            }

            if (isFileExist)
            {
                TextAsset obj = (TextAsset)bundle.assetBundle.LoadAsset(fileName);
                Debug.Log("文件存在：" + obj.name);
                // The callback replaces anything subscribed to the static event. It is not called
                // when the file is missing or the download fails.
                OnAssetBundleLoaded = callback;

                if (OnAssetBundleLoaded != null)
                {
                    OnAssetBundleLoaded(obj);
                }
                else
                {
                    Debug.Log("Action Null");
                }
            }
            else
            {
                Debug.Log("文件不存在：" + fileName);
            }
        }
        if (bundle.error == null && bundle.assetBundle != null)
        {
            // Unload(false) frees the bundle but leaves the TextAsset already passed to the
            // callback usable.
            bundle.assetBundle.Unload(false);
        }
        OnUnloadAssetBundle();
    }

    void OnLoadAssetBundle()
    {
        isLoadingAssetBundle = true;
    }

    void OnUnloadAssetBundle()
    {
        isLoadingAssetBundle = false;
    }



    #endregion
}
