// Stands in for the Facebook SDK's access token (Facebook.Unity.AccessToken).
namespace Facebook.Unity
{
    public class AccessToken
    {
        public string TokenString;
    }
}
