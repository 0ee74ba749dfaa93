/*
 * A Frame subtype with no members of its own; only its type differs.
 */
using Xamarin.Forms;

namespace NordeRa.Shared.Controls
{
    public class CustomShadowFrame : Frame
    {
    }
}
