// Stands in for the Facebook SDK's login result (Facebook.Unity.ILoginResult).
namespace Facebook.Unity
{
    public class LoginResult
    {
        public AccessToken AccessToken;
    }
}
