/*
 * Asks Facebook for profile and email read permission and passes the returned token to the login
 * screen; a result without a token does nothing.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class FacebookHelper : MonoBehaviour
{
    public void Login()
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "email" }, result =>
        {
            if (result.AccessToken != null)
            {
                GameController.Instance().screenManager.login.doLoginFB(result.AccessToken.TokenString);
            }
        });
    }
}
