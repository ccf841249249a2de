// Stand-in for Unity's Social API: there is no sign-in service here, so authentication answers false at the next frame.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static readonly ILocalUser user = new NoServiceUser();

        public static ILocalUser localUser { get { return user; } }

        sealed class NoServiceUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                if (callback != null) FrameDriver.AtNextFrame(() => callback(false));
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}
