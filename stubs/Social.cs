// Stand-in for the game engine's social API (UnityEngine.Social and UnityEngine.SocialPlatforms):
// every call goes to the active platform.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active;
        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportScore(long score, string board, Action<bool> callback);
    }

    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }
}
