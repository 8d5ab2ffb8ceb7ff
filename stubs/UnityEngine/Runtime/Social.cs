// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (engine host, not rebuilt). Without a
// platform set by a sign-in plugin (Social.Active), the local user is not signed in and authentication fails.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        bool underage { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void Authenticate(ILocalUser user, Action<bool> callback);
    }

    sealed class LocalPlatform : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser { get { return this; } }

        /// <summary>
        /// Sign-in always fails here, unlike Unity's built-in Local platform, which marks the local
        /// user as authenticated and reports success.
        /// </summary>
        public void Authenticate(ILocalUser user, Action<bool> callback) { callback?.Invoke(false); }

        public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }

        public bool authenticated { get { return false; } }

        public bool underage { get { return false; } }

        public string userName { get { return ""; } }

        public string id { get { return "0"; } }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get { return active ?? (active = new LocalPlatform()); }
            set { active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }
    }
}
