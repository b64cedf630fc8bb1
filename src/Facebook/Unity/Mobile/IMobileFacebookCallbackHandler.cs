/*
 * Extends the general callback handler with three mobile completion handlers, each receiving a
 * string message.
 */
namespace Facebook.Unity.Mobile
{
    internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
    {
        void OnFetchDeferredAppLinkComplete(string message);

        void OnRefreshCurrentAccessTokenComplete(string message);

        void OnAppInviteComplete(string message);
    }
}
