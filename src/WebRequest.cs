using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using UnityEngine;

public enum RequestMode
{
    GET,
    POST
}

/// <summary>
/// What every catalogue request carries: the session's keys.
/// </summary>
public static class Global
{
    public static string token = "";
    public static string signature = "";
    public static string versionno = "";
    public static string protocolno = "";
    public static string apn = "";
    public static string environment = "";
    public static string bizid = "";
}

public delegate void ModelAssetDownloaded(string name, string url);
public delegate void FurnitureItemButtonClick(WebRequest.Product item);
public delegate void Del_ForChangeMaterialItemClick(int tid);

/// <summary>
/// Runs work handed over from the network threads on the engine's thread, in its Update.
/// </summary>
public class MainThreadRunner : MonoBehaviour
{
    private static MainThreadRunner _instance;
    private static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();

    /// <summary>
    /// Called on the engine's thread before work is started, so the runner exists to deliver it.
    /// </summary>
    public static void Ensure()
    {
        if (_instance == null)
        {
            GameObject go = new GameObject("MainThreadRunner");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<MainThreadRunner>();
        }
    }

    public static void Post(Action action)
    {
        queue.Enqueue(action);
    }

    void Update()
    {
        Action action;
        while (queue.TryDequeue(out action))
        {
            action();
        }
    }
}

/// <summary>
/// The catalogue server's client: requests go to serverUrl + the url key, batches of downloads to
/// their own urls, and the answers come back to the callbacks on the engine's thread.
/// </summary>
public class WebRequest
{
    public static WebRequest instance = new WebRequest();

    /// <summary>
    /// Where the catalogue server is; a setting of this machine's.
    /// </summary>
    public static string serverUrl = "http://localhost:8080/";

    private static readonly HttpClient client = new HttpClient();
    private readonly List<KeyValuePair<string, string>> batch = new List<KeyValuePair<string, string>>();

    [Serializable]
    public class ReqBase
    {
        public string token;
        public string signature;
        public string versionno;
        public string protocolno;
        public string apn;
        public string environment;
        public string bizid;

        public ReqBase(string token, string signature, string versionno, string protocolno, string apn, string environment, string bizid)
        {
            this.token = token;
            this.signature = signature;
            this.versionno = versionno;
            this.protocolno = protocolno;
            this.apn = apn;
            this.environment = environment;
            this.bizid = bizid;
        }
    }

    [Serializable]
    public class ProductCollect_Reqparam
    {
        public int pid;
        public bool collected;

        public ProductCollect_Reqparam(int pid, bool collected)
        {
            this.pid = pid;
            this.collected = collected;
        }
    }

    [Serializable]
    public class ProductCollect_Request_Root
    {
        public ProductCollect_Reqparam reqparam;
        public ReqBase reqbase;
    }

    [Serializable]
    public class GetProductCategories_Request_Root
    {
        public ReqBase reqbase;
    }

    [Serializable]
    public class GetProductList_Request_Root
    {
        public ReqBase reqbase;
        public int reqparam;
    }

    [Serializable]
    public class Category : IComparable<Category>
    {
        public int id;
        public string name;
        public string pic;
        public int sortid;

        public int CompareTo(Category other)
        {
            return sortid.CompareTo(other.sortid);
        }
    }

    [Serializable]
    public class ProductTexture
    {
        public int tid;
        public string name;
        public string pic;
        public string chartlet;
    }

    [Serializable]
    public class ProductModel
    {
        public string name;
        public string url;
    }

    [Serializable]
    public class Product : IComparable<Product>
    {
        public int pid;
        public string name;
        public bool collected;
        public float price;
        public int sortid;
        public List<string> piclist = new List<string>();
        public List<ProductTexture> textures = new List<ProductTexture>();
        public ProductModel model;
        public Category category;
        [NonSerialized]
        public UnityEngine.Object obj;

        public int CompareTo(Product other)
        {
            return sortid.CompareTo(other.sortid);
        }
    }

    [Serializable]
    public class GetProductCategories_Response_Root
    {
        public List<Category> respparam = new List<Category>();
    }

    [Serializable]
    public class GetProductList_Response_Root
    {
        public List<Product> respparam = new List<Product>();
    }

    /// <summary>
    /// Sends json to the url key (POST) or asks for it (GET); callback gets (urlKey, answer,
    /// identifier). A failed request is logged and answers nothing. The callers pass null for the
    /// last two arguments, and nothing reads them.
    /// </summary>
    public void Create(string urlKey, string json, RequestMode mode, string identifier, Action<string, string, string> callback, object unusedFirst = null, object unusedSecond = null)
    {
        MainThreadRunner.Ensure();
        string url = serverUrl + urlKey;
        System.Threading.Tasks.Task<HttpResponseMessage> request = mode == RequestMode.POST
            ? client.PostAsync(url, new StringContent(json ?? "", Encoding.UTF8, "application/json"))
            : client.GetAsync(url);
        request.ContinueWith(t =>
        {
            if (t.IsFaulted || !t.Result.IsSuccessStatusCode)
            {
                MainThreadRunner.Post(() => Debug.LogError("request " + url + " failed"));
                return;
            }
            string data = t.Result.Content.ReadAsStringAsync().Result;
            if (callback != null)
            {
                MainThreadRunner.Post(() => callback(urlKey, data, identifier));
            }
        });
    }

    /// <summary>
    /// Queues a download for the next batch.
    /// </summary>
    public void Add(string url, RequestMode mode, string identifier)
    {
        batch.Add(new KeyValuePair<string, string>(url, identifier));
    }

    /// <summary>
    /// Downloads the queued items; callback gets every answer (empty when a download failed) with
    /// its identifier, once all have come back. The callers pass null for the first argument, and
    /// nothing reads it.
    /// </summary>
    public void CreateBatch(object unused, Action<byte[][], string[]> callback)
    {
        MainThreadRunner.Ensure();
        KeyValuePair<string, string>[] items = batch.ToArray();
        batch.Clear();
        System.Threading.Tasks.Task<byte[]>[] downloads = items.Select(item => client.GetByteArrayAsync(item.Key)
            .ContinueWith(t => t.IsFaulted ? new byte[0] : t.Result)).ToArray();
        System.Threading.Tasks.Task.WhenAll(downloads).ContinueWith(t =>
        {
            byte[][] data = downloads.Select(d => d.Result).ToArray();
            string[] identifiers = items.Select(i => i.Value).ToArray();
            MainThreadRunner.Post(() => callback(data, identifiers));
        });
    }
}
