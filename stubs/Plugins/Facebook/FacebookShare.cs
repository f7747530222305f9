// Stand-in for the Facebook share service (a sign-in service that cannot be had here): with no user signed in it
// refuses the login; only a test's own call (SignInForTest) signs a user in, and then the share goes through.
using System;
using UnityEngine;

public static class FacebookShare
{
    static bool signedIn;

    public static void SignInForTest(bool isSignedIn) { signedIn = isSignedIn; }

    // Reports the login result, and after a login the share's result.
    public static void LogInAndShare(Action<bool> onLogin, Action<bool> onShare)
    {
        Debug.Log("FacebookShare: login " + (signedIn ? "accepted" : "refused (no user signed in)"));
        onLogin(signedIn);
        if (signedIn) onShare(true);
    }
}
