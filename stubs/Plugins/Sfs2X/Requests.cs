// Stand-in for the SmartFox 2X client's requests (Sfs2X.Requests): each becomes one message of the
// stand-in's wire format (Sfs2X/Wire.cs) when SmartFox.Send sends it.
using Sfs2X.Entities.Data;
using Sfs2X.Util;

namespace Sfs2X.Requests
{
    public interface IRequest
    {
    }

    public abstract class BaseRequest : IRequest
    {
        internal readonly SFSObject Message = new SFSObject();

        protected BaseRequest(string kind)
        {
            Message.PutUtfString("c", kind);
        }
    }

    public class LoginRequest : BaseRequest
    {
        public LoginRequest(string userName, string password, string zoneName) : this(userName, password, zoneName, null) { }

        public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters) : base(Wire.Login)
        {
            Message.PutUtfString("un", userName ?? string.Empty);
            Message.PutUtfString("pw", password ?? string.Empty);
            Message.PutUtfString("zn", zoneName);
            if (parameters != null)
                Message.PutSFSObject("p", parameters);
        }
    }

    public class JoinRoomRequest : BaseRequest
    {
        public JoinRoomRequest(string roomName) : base(Wire.JoinRoom)
        {
            Message.PutUtfString("rn", roomName);
        }
    }

    public class PublicMessageRequest : BaseRequest
    {
        /// <summary>
        /// No check is made here or in SmartFox.Send, whereas the SmartFox client refuses to send a
        /// public message whose text is empty or when no room has been joined.
        /// </summary>
        public PublicMessageRequest(string message) : base(Wire.PublicMessage)
        {
            Message.PutUtfString("m", message);
        }
    }

    public class ExtensionRequest : BaseRequest
    {
        public ExtensionRequest(string extCmd, ISFSObject parameters) : base(Wire.Extension)
        {
            Message.PutUtfString("cmd", extCmd);
            Message.PutSFSObject("p", parameters ?? new SFSObject());
        }
    }
}
