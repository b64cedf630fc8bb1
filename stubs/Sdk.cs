// Stand-ins for three SDK types that src's interfaces name and nothing holds. Empty: no member of
// them is called.
namespace Facebook.Unity
{
    public class AccessToken { }

    public interface IFacebookCallbackHandler { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
}
