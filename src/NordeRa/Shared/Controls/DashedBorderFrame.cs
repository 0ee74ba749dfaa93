/*
 * A Frame subtype with no members; only its type differs.
 */
using Xamarin.Forms;

namespace NordeRa.Shared.Controls
{
    public class DashedBorderFrame : Frame
    {
    }
}
