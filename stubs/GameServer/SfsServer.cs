// Stand-in for the SmartFox 2X server side of the game's server: a TCP listener on 127.0.0.1 that
// speaks the wire format of stubs/Plugins/Sfs2X/Wire.cs with the client's SmartFox stand-in. It
// logs users in to a zone, joins rooms, relays public messages and routes each extension request to
// the handler registered under its command name. The game's command handlers are not here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Sfs2X.Entities.Data;
using Sfs2X.Util;

namespace GameServer
{
    /// <summary>Handles one extension request: reply or push with session.Send.</summary>
    public delegate void CommandHandler(Session session, ISFSObject parameters);

    /// <summary>Thrown by SfsServer.CheckLogin to refuse a login (LOGIN_ERROR on the client).</summary>
    public class LoginRefused : Exception
    {
        public LoginRefused(short code, string message) : base(message)
        {
            Code = code;
        }

        public short Code { get; private set; }
    }

    public class SfsServer
    {
        /// <summary>
        /// Error codes of the transport's own refusals; the message reads "code_TEXT", and the client
        /// reads a login's code as a common.RequestErrorCode (an unknown zone has none of its own).
        /// </summary>
        public const short ZoneError = 6, PasswordError = (short)common.RequestErrorCode.PASS_ERROR, RoomError = 4;

        private readonly TcpListener _listener;
        private readonly List<Session> _sessions = new List<Session>();
        private int _lastUserId;

        public SfsServer(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>Zones a user may log in to, and the password they take ("" by default).</summary>
        public readonly HashSet<string> Zones = new HashSet<string> { "selrizo-lobby" };
        public string Password = string.Empty;
        /// <summary>Rooms a user may join.</summary>
        public readonly HashSet<string> Rooms = new HashSet<string>();
        /// <summary>Extension request handlers by command name.</summary>
        public readonly Dictionary<string, CommandHandler> Handlers = new Dictionary<string, CommandHandler>();
        /// <summary>
        /// Checks a login that passed the zone and password (the session, the login parameters);
        /// throws LoginRefused to refuse it; what it returns is sent as the LOGIN event's data.
        /// </summary>
        public Func<Session, ISFSObject, ISFSObject> CheckLogin;
        /// <summary>Raised after the LOGIN reply has gone out, so pushes follow it.</summary>
        public event Action<Session> LoggedIn;
        public event Action<Session> Disconnected;
        /// <summary>Held while any handler or event runs: they never run at the same time.</summary>
        public readonly object Sync = new object();

        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        public List<Session> Sessions
        {
            get { lock (_sessions) return new List<Session>(_sessions); }
        }

        /// <summary>Starts listening (port 0 takes a free port, see Port) and accepting clients.</summary>
        public void Start()
        {
            _listener.Start();
            Thread accept = new Thread(Accept) { IsBackground = true, Name = "SfsServer accept" };
            accept.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            foreach (Session s in Sessions)
                s.Disconnect();
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                Session session = new Session(client, Guid.NewGuid().ToString("N"));
                lock (_sessions)
                    _sessions.Add(session);
                Thread reader = new Thread(() => Serve(session)) { IsBackground = true, Name = "SfsServer session" };
                reader.Start();
            }
        }

        private void Serve(Session session)
        {
            try
            {
                SFSObject hello = Message(Wire.Handshake);
                hello.PutUtfString("tk", session.Token);
                session.Write(hello);
                for (SFSObject msg; (msg = Wire.Read(session.Stream)) != null; )
                {
                    lock (Sync)
                        Receive(session, msg);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidDataException)
            {
            }
            session.Disconnect();
            lock (_sessions)
                _sessions.Remove(session);
            lock (Sync)
                Disconnected?.Invoke(session);
        }

        private void Receive(Session session, SFSObject msg)
        {
            switch (msg.GetUtfString("c"))
            {
                case Wire.Login:
                    Login(session, msg);
                    break;
                case Wire.JoinRoom:
                    string room = msg.GetUtfString("rn");
                    SFSObject join = Message(Wire.JoinRoom);
                    if (session.UserName != null && Rooms.Contains(room))
                    {
                        session.Room = room;
                        join.PutBool("ok", true);
                        join.PutUtfString("rn", room);
                    }
                    else
                        Refuse(join, RoomError, "ROOM_NOT_FOUND " + room);
                    session.Write(join);
                    break;
                case Wire.PublicMessage:
                    if (session.Room == null)
                        break;
                    SFSObject pub = Message(Wire.PublicMessage);
                    pub.PutUtfString("rn", session.Room);
                    pub.PutUtfString("un", session.UserName);
                    pub.PutUtfString("m", msg.GetUtfString("m"));
                    foreach (Session s in Sessions)
                        if (s.Room == session.Room)
                            s.Write(pub);
                    break;
                case Wire.Extension:
                    string cmd = msg.GetUtfString("cmd");
                    if (session.UserName == null || !Handlers.TryGetValue(cmd, out CommandHandler handler))
                    {
                        Console.Error.WriteLine("SfsServer: no handler for \"{0}\" (or not logged in)", cmd);
                        break;
                    }
                    try
                    {
                        handler(session, msg.GetSFSObject("p"));
                    }
                    catch (Exception e) when (!(e is IOException))
                    {
                        Console.Error.WriteLine("SfsServer: \"{0}\" failed: {1}", cmd, e);
                    }
                    break;
            }
        }

        private void Login(Session session, SFSObject msg)
        {
            SFSObject reply = Message(Wire.Login);
            string zone = msg.GetUtfString("zn");
            ISFSObject data = null;
            try
            {
                if (!Zones.Contains(zone))
                    throw new LoginRefused(ZoneError, ZoneError + "_ZONE_NOT_FOUND " + zone);
                if (msg.GetUtfString("pw") != Password)
                    throw new LoginRefused(PasswordError, PasswordError + "_WRONG_PASSWORD");
                session.UserId = Interlocked.Increment(ref _lastUserId);
                string name = msg.GetUtfString("un");
                session.Zone = zone;
                session.UserName = string.IsNullOrEmpty(name) ? "Guest#" + session.UserId : name;
                if (CheckLogin != null)
                    data = CheckLogin(session, msg.GetSFSObject("p") ?? new SFSObject());
            }
            catch (LoginRefused e)
            {
                session.UserName = null;
                Refuse(reply, e.Code, e.Message);
                session.Write(reply);
                return;
            }
            reply.PutBool("ok", true);
            reply.PutUtfString("un", session.UserName);
            reply.PutUtfString("zn", zone);
            if (data != null)
                reply.PutSFSObject("p", data);
            session.Write(reply);
            LoggedIn?.Invoke(session);
        }

        private static void Refuse(SFSObject reply, short code, string message)
        {
            reply.PutBool("ok", false);
            reply.PutShort("ec", code);
            reply.PutUtfString("em", message);
        }

        internal static SFSObject Message(string kind)
        {
            SFSObject msg = new SFSObject();
            msg.PutUtfString("c", kind);
            return msg;
        }
    }

    /// <summary>One connected client.</summary>
    public class Session
    {
        private readonly TcpClient _client;

        internal Session(TcpClient client, string token)
        {
            _client = client;
            Stream = client.GetStream();
            Token = token;
        }

        internal Stream Stream { get; private set; }
        public string Token { get; private set; }
        /// <summary>Set by a successful login (UserName is null before).</summary>
        public int UserId { get; internal set; }
        public string UserName { get; internal set; }
        public string Zone { get; internal set; }
        public string Room { get; internal set; }
        /// <summary>Whatever the handlers keep for this user.</summary>
        public object State;

        /// <summary>Sends an extension response or a push under <paramref name="cmd"/>.</summary>
        public void Send(string cmd, ISFSObject parameters)
        {
            SFSObject msg = SfsServer.Message(Wire.Extension);
            msg.PutUtfString("cmd", cmd);
            msg.PutSFSObject("p", parameters ?? new SFSObject());
            Write(msg);
        }

        /// <summary>Closes the connection: the client raises CONNECTION_LOST.</summary>
        public void Disconnect()
        {
            _client.Close();
        }

        internal void Write(SFSObject msg)
        {
            try
            {
                lock (Stream)
                    Wire.Write(Stream, msg);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // The session's reader sees the closed socket and ends the session.
            }
        }
    }
}
