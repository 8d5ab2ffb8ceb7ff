// The maker's protocol base: protobuf messages travel as bytes under key "b" of an SFSObject; a
// response also carries its code under "c" and an optional message under "m".
using System.IO;
using Sfs2X.Entities.Data;
using Sfs2X.Util;

public class SFSProtocolResponse
{
    public common.RequestErrorCode Code;
    public string Message;
}

public class SFSProtocol
{
    public const string DataKey = "b";
    public const string CodeKey = "c";
    public const string MessageKey = "m";

    public void PackDataAsBytes(ref SFSObject obj, object protoMessage)
    {
        using (var ms = new MemoryStream())
        {
            new SFSSerializer().Serialize(ms, protoMessage);
            obj.PutByteArray(DataKey, new ByteArray(ms.ToArray()));
        }
    }

    /// <summary>
    /// Reads the protobuf message of type T packed under "b".
    /// </summary>
    public T UnpackData<T>(SFSObject obj) where T : class
    {
        using (var ms = new MemoryStream(obj.GetByteArray(DataKey).Bytes))
        {
            return new SFSSerializer().Deserialize(ms, null, typeof(T)) as T;
        }
    }

    /// <summary>
    /// The code and message of a server response; a response without a code is Ok.
    /// </summary>
    public SFSProtocolResponse DecodeResponse(SFSObject obj)
    {
        var response = new SFSProtocolResponse { Code = common.RequestErrorCode.Ok, Message = string.Empty };
        if (obj.ContainsKey(CodeKey))
        {
            response.Code = (common.RequestErrorCode)obj.GetInt(CodeKey);
        }
        if (obj.ContainsKey(MessageKey))
        {
            response.Message = obj.GetUtfString(MessageKey);
        }
        return response;
    }

    public SFSObject GetNullDTO()
    {
        return Pack(new common.NullDTO());
    }

    public SFSObject GetCommonInt32(int value)
    {
        return Pack(new common.Int32 { value = value });
    }

    public SFSObject GetCommonInt64(long value)
    {
        return Pack(new common.Int64 { value = value });
    }

    public SFSObject GetCommonStr(string value)
    {
        return Pack(new common.Str { value = value });
    }

    /// <summary>
    /// The login payload: protocol version and the device's auth token.
    /// </summary>
    public SFSObject GetLoginRequest(int version)
    {
        var request = new common.LoginRequest { version = version };
        var auth = SFSConnection.Instance != null ? SFSConnection.Instance.UserData.Auth : null;
        if (auth != null && auth.UseAuthLogin)
        {
            request.token = new common.AuthToken { type = common.AuthType.DEVICE, token = auth.DeviceID };
        }
        return Pack(request);
    }

    public SFSObject GetTimestamp(long milliseconds)
    {
        return Pack(new common.Timestamp { value = milliseconds });
    }

    private SFSObject Pack(object message)
    {
        var obj = new SFSObject();
        PackDataAsBytes(ref obj, message);
        return obj;
    }
}
