// The maker's paths: where parameter sections are read from, the device's writable folder and the
// CDN config address (the game server on this machine; its HTTP port is a setting).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GlobalPaths
{
    public class Path
    {
        private readonly string _path;

        public Path(string path)
        {
            _path = path;
        }

        public override string ToString()
        {
            return _path;
        }
    }

    public const string ServerHost = "127.0.0.1";

    /// <summary>
    /// HTTP port of the game server; the environment variable MOBILE11X11_SERVER_PORT sets it.
    /// </summary>
    public static int ServerPort = int.TryParse(Environment.GetEnvironmentVariable("MOBILE11X11_SERVER_PORT"), out int port) ? port : 8080;

    public static string CDNConfig
    {
        get { return "http://" + ServerHost + ":" + ServerPort + "/CDN/config.xml"; }
    }

    public static string ExternalPath
    {
        get { return Application.persistentDataPath; }
    }

    /// <summary>
    /// Parameter sections kept in another format than YAML.
    /// </summary>
    private static readonly Dictionary<string, string> NonYamlSections = new Dictionary<string, string>
    {
        { "VerificationConfig", ".xml" },
    };

    /// <summary>
    /// The parameter section key, such as "Buildings", lives in Parameters/&lt;key&gt;.yaml.
    /// </summary>
    public static Path GetPath(string key)
    {
        string extension;
        if (!NonYamlSections.TryGetValue(key, out extension))
        {
            extension = ".yaml";
        }
        return new Path("Parameters/" + key + extension);
    }
}
