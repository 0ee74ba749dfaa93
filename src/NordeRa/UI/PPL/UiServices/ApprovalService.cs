using System;
using System.Linq;
using NordeRa.UI.PPL.Enums;
using NordeRa.UI.PPL.UiServices.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(NordeRa.UI.PPL.UiServices.ApprovalService))]
namespace NordeRa.UI.PPL.UiServices
{
    public class ApprovalService : IApprovalService
    {
        /// <summary>
        /// The action named by the URL's last path segment, case ignored; None for any other URL.
        /// </summary>
        public ApproveNowAction GetActionAccordingUrl(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
                return ApproveNowAction.None;

            var lastSegment = uri.Segments.Last().Trim('/');
            return Enum.GetValues(typeof(ApproveNowAction)).Cast<ApproveNowAction>()
                .FirstOrDefault(action => string.Equals(action.ToString(), lastSegment, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A URL with no action goes on loading in the web view.
        /// </summary>
        public bool IsViewShouldBeRedirected(string url)
        {
            return GetActionAccordingUrl(url) == ApproveNowAction.None;
        }
    }
}
