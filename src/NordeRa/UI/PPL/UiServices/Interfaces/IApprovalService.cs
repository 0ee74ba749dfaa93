/*
 * Reads an approve-now action from a URL and decides whether that URL keeps loading.
 */
using NordeRa.UI.PPL.Enums;

namespace NordeRa.UI.PPL.UiServices.Interfaces
{
    public interface IApprovalService
    {
        ApproveNowAction GetActionAccordingUrl(string url);
        bool IsViewShouldBeRedirected(string url);
    }
}
