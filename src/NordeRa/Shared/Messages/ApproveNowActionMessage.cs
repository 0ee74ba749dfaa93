/*
 * A message carrying an approve-now action together with a URL.
 */
using NordeRa.UI.PPL.Enums;

namespace NordeRa.Shared.Messages
{
    public class ApproveNowActionMessage : MessageBase<ApproveNowActionMessage>
    {
        public ApproveNowAction Action { get; set; }
        public string Url { get; set; }
    }
}
