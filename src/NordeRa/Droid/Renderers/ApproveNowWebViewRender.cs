/*
 * Swaps in a custom native client for Xamarin.Forms WebView elements so that each navigation is
 * reported through an ApproveNowActionMessage. The renderer attaches the client once the native
 * control exists. For every URL the client asks the approval service which action it maps to and
 * whether the view should follow it, and sends the message in both cases. When the redirect is
 * allowed it returns the base result; otherwise it returns true, which stops the WebView from
 * loading the URL itself.
 */
using Android.Content;
using Android.Webkit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using NordeRa.Shared.Messages;
using NordeRa.UI.PPL.Enums;
using NordeRa.UI.PPL.UiServices.Interfaces;

[assembly: ExportRenderer(typeof(Xamarin.Forms.WebView), typeof(NordeRa.Droid.Renderers.ApproveNowWebViewRender))]
namespace NordeRa.Droid.Renderers
{
    public class ApproveNowWebViewRender : WebViewRenderer
    {
        public ApproveNowWebViewRender(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
                Control.SetWebViewClient(new CustomWebViewClient());
        }
    }

    public class CustomWebViewClient : WebViewClient
    {
        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, IWebResourceRequest request)
        {
            var approvalService = Locator.Instance.Get<IApprovalService>(true);
            // A null request or null URL becomes an empty string, so the service calls below never
            // receive null.
            var url = request?.Url?.ToString() ?? string.Empty;
            var action = approvalService.GetActionAccordingUrl(url);

            if (approvalService.IsViewShouldBeRedirected(url))
            {
                MessageBase<ApproveNowActionMessage>.Send(new ApproveNowActionMessage()
                {
                    Action = action,
                    Url = url
                });
                return base.ShouldOverrideUrlLoading(view, request);
            }

            MessageBase<ApproveNowActionMessage>.Send(new ApproveNowActionMessage()
            {
                Action = action,
                Url = url
            });

            return true;
        }
    }
}
