// Stand-in for the SmartFox 2X client (Sfs2X.SmartFox): one TCP connection to the game server
// stand-in (stubs/GameServer) on 127.0.0.1, speaking the wire format of Sfs2X/Wire.cs. Replies are
// turned into events; with ThreadSafeMode they wait in a queue until ProcessEvents delivers them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
    public class SmartFox
    {
        private readonly Dictionary<string, List<EventListenerDelegate>> _listeners = new Dictionary<string, List<EventListenerDelegate>>();
        private readonly Queue<BaseEvent> _queue = new Queue<BaseEvent>();
        private TcpClient _socket;
        private Stream _stream;
        private volatile bool _connected;

        public bool ThreadSafeMode { get; set; } = true;
        public ConfigData Config { get; private set; }
        public bool IsConnected { get { return _connected; } }
        public string SessionToken { get; private set; }

        /// <summary>
        /// Listeners can only be added, because the SmartFox client's RemoveEventListener and
        /// RemoveAllEventListeners have no counterpart here. A listener therefore stays registered
        /// for the life of the object.
        /// </summary>
        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            lock (_listeners)
            {
                if (!_listeners.TryGetValue(eventType, out var list))
                    _listeners[eventType] = list = new List<EventListenerDelegate>();
                list.Add(listener);
            }
        }

        /// <summary>
        /// Reads the client settings from an XML file with the elements ip, port and zone, then
        /// raises CONFIG_LOAD_SUCCESS or CONFIG_LOAD_FAILURE.
        /// </summary>
        public void LoadConfig(string filePath)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);
                ConfigData cfg = new ConfigData();
                cfg.Host = doc.SelectSingleNode("//ip")?.InnerText.Trim() ?? cfg.Host;
                cfg.Port = int.Parse(doc.SelectSingleNode("//port")?.InnerText.Trim() ?? cfg.Port.ToString());
                cfg.Zone = doc.SelectSingleNode("//zone")?.InnerText.Trim();
                Config = cfg;
                Raise(SFSEvent.CONFIG_LOAD_SUCCESS, "config", cfg);
            }
            catch (Exception e) when (e is IOException || e is XmlException || e is FormatException || e is UnauthorizedAccessException)
            {
                Raise(SFSEvent.CONFIG_LOAD_FAILURE, "message", e.Message);
            }
        }

        /// <summary>
        /// Connects in the background; CONNECTION follows with success true once the server has
        /// greeted the session, or false with errorMessage.
        /// </summary>
        public void Connect(string host, int port)
        {
            if (_socket != null)
                return;
            TcpClient socket = _socket = new TcpClient();
            Thread reader = new Thread(() => Run(socket, host, port));
            reader.IsBackground = true;
            reader.Name = "SmartFox reader";
            reader.Start();
        }

        /// <summary>Closes the connection; a disconnection the client asks for raises no event.</summary>
        public void Disconnect()
        {
            // The SmartFox client raises CONNECTION_LOST with reason manual after Disconnect.
            // Here, clearing _socket before closing makes the reader thread find a socket that is
            // no longer the client's, so it raises nothing.
            TcpClient socket = _socket;
            _socket = null;
            _connected = false;
            if (socket != null)
                socket.Close();
        }

        public void Send(IRequest request)
        {
            Stream stream = _stream;
            if (!_connected || stream == null)
                return;
            SFSObject message = ((BaseRequest)request).Message;
            try
            {
                lock (stream)
                    Wire.Write(stream, message);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // The reader sees the closed socket and raises CONNECTION_LOST.
            }
        }

        /// <summary>Delivers the queued events to their listeners, in order of arrival.</summary>
        public void ProcessEvents()
        {
            while (true)
            {
                BaseEvent evt;
                lock (_queue)
                {
                    if (_queue.Count == 0)
                        return;
                    evt = _queue.Dequeue();
                }
                Dispatch(evt);
            }
        }

        private void Run(TcpClient socket, string host, int port)
        {
            Stream stream;
            try
            {
                socket.Connect(host, port);
                stream = socket.GetStream();
                SFSObject hello = Wire.Read(stream);
                if (hello == null || hello.GetUtfString("c") != Wire.Handshake)
                    throw new IOException("The server closed the connection");
                SessionToken = hello.GetUtfString("tk");
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
            {
                socket.Close();
                if (_socket == socket)
                {
                    _socket = null;
                    Raise(SFSEvent.CONNECTION, "success", false, "errorMessage", e.Message);
                }
                return;
            }
            _stream = stream;
            _connected = true;
            Raise(SFSEvent.CONNECTION, "success", true);

            string reason = "unknown";
            try
            {
                for (SFSObject msg; (msg = Wire.Read(stream)) != null; )
                    Receive(msg);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidDataException)
            {
                reason = e.Message;
            }
            socket.Close();
            // After Disconnect (or a new Connect) this socket is no longer the client's: no event.
            if (_socket == socket)
            {
                _socket = null;
                _connected = false;
                Raise(SFSEvent.CONNECTION_LOST, "reason", reason);
            }
        }

        private void Receive(SFSObject msg)
        {
            bool ok = msg.GetBool("ok");
            switch (msg.GetUtfString("c"))
            {
                case Wire.Login:
                    if (ok)
                    {
                        Raise(SFSEvent.LOGIN, "user", new User(msg.GetUtfString("un")), "data", msg.GetSFSObject("p") ?? new SFSObject());
                    }
                    else
                        Raise(SFSEvent.LOGIN_ERROR, "errorCode", msg.GetShort("ec"), "errorMessage", msg.GetUtfString("em"));
                    break;
                case Wire.JoinRoom:
                    if (ok)
                    {
                        Raise(SFSEvent.ROOM_JOIN, "room", new Room(msg.GetUtfString("rn")));
                    }
                    else
                        Raise(SFSEvent.ROOM_JOIN_ERROR, "errorCode", msg.GetShort("ec"), "errorMessage", msg.GetUtfString("em"));
                    break;
                case Wire.PublicMessage:
                    Raise(SFSEvent.PUBLIC_MESSAGE, "room", new Room(msg.GetUtfString("rn")),
                        "sender", new User(msg.GetUtfString("un")), "message", msg.GetUtfString("m"));
                    break;
                case Wire.Extension:
                    Raise(SFSEvent.EXTENSION_RESPONSE, "cmd", msg.GetUtfString("cmd"), "params", msg.GetSFSObject("p") ?? new SFSObject());
                    break;
            }
        }

        private void Raise(string type, params object[] args)
        {
            Hashtable table = new Hashtable();
            for (int i = 0; i < args.Length; i += 2)
                table[args[i]] = args[i + 1];
            SFSEvent evt = new SFSEvent(type, table);
            if (!ThreadSafeMode)
            {
                Dispatch(evt);
                return;
            }
            lock (_queue)
                _queue.Enqueue(evt);
        }

        private void Dispatch(BaseEvent evt)
        {
            EventListenerDelegate[] listeners;
            lock (_listeners)
            {
                if (!_listeners.TryGetValue(evt.Type, out var list))
                    return;
                listeners = list.ToArray();
            }
            foreach (EventListenerDelegate listener in listeners)
                listener(evt);
        }
    }
}
