// Stands in for the Facebook SDK for Unity (Facebook.Unity.FB): sign-in succeeds at once and hands back a token.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        // the token every sign-in hands back
        public static string token = "fb-stand-in-token";

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<LoginResult> callback)
        {
            callback(new LoginResult { AccessToken = new AccessToken { TokenString = token } });
        }
    }
}
