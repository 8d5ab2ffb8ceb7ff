// Stand-in for the SmartFox 2X client's events (Sfs2X.Core): the event names a listener registers
// for, and the event handed to it with its parameters.
using System.Collections;

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public BaseEvent(string type, Hashtable args)
        {
            Type = type;
            Params = args ?? new Hashtable();
        }

        public string Type { get; private set; }

        /// <summary>The event's parameters by name; a name the event lacks reads as null.</summary>
        public IDictionary Params { get; private set; }

        public override string ToString()
        {
            return "[SFSEvent " + Type + "]";
        }
    }

    /// <summary>
    /// Event names and their parameters: CONNECTION (success, errorMessage), CONNECTION_LOST
    /// (reason), LOGIN (user, data), LOGIN_ERROR (errorCode, errorMessage), ROOM_JOIN (room),
    /// ROOM_JOIN_ERROR (errorCode, errorMessage), PUBLIC_MESSAGE (room, sender, message),
    /// EXTENSION_RESPONSE (cmd, params), CONFIG_LOAD_SUCCESS (config), CONFIG_LOAD_FAILURE (message).
    /// </summary>
    public class SFSEvent : BaseEvent
    {
        public const string CONNECTION = "connection";
        public const string CONNECTION_LOST = "connectionLost";
        public const string LOGIN = "login";
        public const string LOGIN_ERROR = "loginError";
        public const string ROOM_JOIN = "roomJoin";
        public const string ROOM_JOIN_ERROR = "roomJoinError";
        public const string PUBLIC_MESSAGE = "publicMessage";
        public const string EXTENSION_RESPONSE = "extensionResponse";
        public const string CONFIG_LOAD_SUCCESS = "configLoadSuccess";
        public const string CONFIG_LOAD_FAILURE = "configLoadFailure";

        public SFSEvent(string type, Hashtable args) : base(type, args) { }
    }
}
