/*
 * Downloads a remote XML config listing data files, then downloads each listed file and keeps its
 * bytes in memory by name. Init resets state and requests the config. CreateParametersList parses
 * the config, registers every entry in _loaded and starts one download per entry.
 * ProcessDownloadCDNFile stores each result and counts down _counter. When the count reaches zero,
 * IsReady turns true and CDN_FILES_READY is raised; GetData and GetTextData then read the stored
 * bytes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class CDNItemInfo
{
    public int Size { get; set; }
    public int MinVer { get; set; }
    public string Url { get; set; }
    public string Name { get; set; }
    public string Hash { get; set; }
    public string FileName { get; set; }
    public byte[] Data { get; set; }
}

public class CDNAccess : Singleton<CDNAccess>
{
    protected static string CfgFileName = "config.xml";
    private string _host = string.Empty;
    private SelravexHelperWWW _wwwHelper;
    private int _counter;
    private Dictionary<string, CDNItemInfo> _loaded;

    private bool _ready = false;
    public bool IsReady { get { return _ready; }}
    private bool _configExist = false;

    public void InitHost(string host)
    {
        _host = host;
    }

    public void Init()
    {
        _host = GlobalPaths.CDNConfig;
        _ready = false;

        _wwwHelper = SelravexHelperWWW.Instance;
        _loaded = new Dictionary<string, CDNItemInfo>();
        _configExist = false;

        GetConfigFromCDN();
    }

    protected CDNItemInfo CDNItemFromXml(XmlNode node)
    {
        CDNItemInfo item = new CDNItemInfo();

        // Every one of these attributes is required. A missing one makes the indexer return null
        // and .Value throw, and a non-numeric Size or MinVersion makes int.Parse throw.
        string url = node.Attributes["Url"].Value;
        string size = node.Attributes["Size"].Value;
        string name = node.Attributes["Name"].Value;
        string minver = node.Attributes["MinVersion"].Value;
        string hash = node.Attributes["Hash"].Value;

        item.Size = int.Parse(size);
        item.MinVer = int.Parse(minver);
        item.Name = name;
        item.Hash = hash;
        item.Url = url;
        // FileName drops the query part, so dir/file.bin?v=3 becomes file.bin.
        item.FileName = url.Contains("?") ? System.IO.Path.GetFileName(url.Substring(0, url.LastIndexOf('?'))) : System.IO.Path.GetFileName(url);

        return item;
    }

    protected void CreatePath(string path)
    {
        // A path containing a dot is treated as a file path, and only its folder up to the last
        // slash is created: a/b/c.txt creates a/b.
        if (path.IndexOf('.') != -1)
        {
            string directoryPath = path.Substring(0, path.LastIndexOf('/'));
            System.IO.Directory.CreateDirectory(directoryPath);
        }
        else
            System.IO.Directory.CreateDirectory(path);
    }

    #region public methods
    public byte[] GetData(string key)
    {
        CDNItemInfo info = null;
        // A missing key logs an error and returns null rather than throwing. Data is present only
        // after that file's download has completed.
        _loaded.TryGetValue(key, out info);

        if (info != null)
            return info.Data;

        Debug.LogError(String.Format("Could not find data for {0}", key));
        return null;
    }

    public string GetTextData(string filename)
    {
        byte[] data = GetData(filename);

        if (data != null)
        {
            return System.Text.Encoding.UTF8.GetString(data);
        }

        return null;
    }
    #endregion

    #region public methods
    
    private int TimeStamp()
    {
        // Seconds since this fixed base instant, used only as a query value that changes every
        // second.
        DateTime baseTime = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
        return (int)((DateTime.UtcNow - baseTime).TotalSeconds);
    }

    public void GetConfigFromCDN()
    {
        string url = String.Format("{0}?{1}", _host, TimeStamp());
        _wwwHelper.ExecWWW(url, CreateParametersList);        
    }

    public void CreateParametersList(object url, WWW www = null)
    {
        Debug.Log(String.Format("CreateParametersList. Local Config Exists: {0}", _configExist));

        if (www != null)
        {
            List<CDNItemInfo> parameters = new List<CDNItemInfo>();

            String xmlString = System.Text.Encoding.UTF8.GetString(www.bytes);
            XmlDocument doc = new XmlDocument();
            // With no resolver, the parser does not fetch external DTDs or entities referenced by
            // the downloaded XML.
            doc.XmlResolver = null;
            doc.LoadXml(xmlString);

            Debug.Log(xmlString);

            XmlNodeList list = doc.SelectNodes("/Config/Parameters/Parameter");

            foreach (XmlNode node in list)
            {
                CDNItemInfo item = CDNItemFromXml(node);
                                
                // The timestamp is appended before the item is stored. That way the URL passed
                // back to ProcessDownloadCDNFile equals info.Url, and GetItemByUrl can find it.
                item.Url = item.Url + "?" + TimeStamp();                
                parameters.Add(item);
            }

            _loaded.Clear();
            _counter = parameters.Count;

            foreach (CDNItemInfo info in parameters)
            {
                Debug.Log(info);
                // Dictionary.Add throws on a repeated Name, so names in the config must be unique.
                _loaded.Add(info.Name, info);
                _wwwHelper.ExecWWW(info.Url, ProcessDownloadCDNFile);
            }

            // A config with no entries starts no downloads, so readiness is signalled here.
            if (_counter == 0)
            {
                _ready = true;
                EventManager.Instance.callEvent(InGameEvent.CDN_FILES_READY, null);
            }
        }
        else
        {
            GameManager.Instance.GetResourcesError("Error download cdn config from cdn");
        }
    }

    protected CDNItemInfo GetItemByUrl(string url)
    {
        foreach (CDNItemInfo info in _loaded.Values)
        {
            if (info.Url == url)
                return info;
        }

        return null;
    }

    private void ProcessDownloadCDNFile(object url, WWW www = null)
    {
        // The count drops even on failure, but the failure branch returns before the ready check,
        // so that callback never raises CDN_FILES_READY.
        _counter--;

        if (www != null)
        {
            CDNItemInfo info = GetItemByUrl(url as string);
            info.Data = www.bytes;
        }
        else
        {
            GameManager.Instance.GetResourcesError("Error download file from cdn");
            return;
        }

        if (_counter <= 0)
        {
            _ready = true;
            EventManager.Instance.callEvent(InGameEvent.CDN_FILES_READY, null);
        }   
    }

    #endregion
}
