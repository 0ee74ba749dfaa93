/*
 * Actions an approve-now URL can name; None when it names none.
 */
namespace NordeRa.UI.PPL.Enums
{
    public enum ApproveNowAction
    {
        None,
        Approve,
        Reject,
        Cancel
    }
}
