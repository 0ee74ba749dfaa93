/*
 * Lets shared code set the status bar colour and its tint.
 */
using Xamarin.Forms;

namespace NordeRa
{
    public interface IStatusBarManager
    {
        void SetStatusBarColor(Color color, bool darkStatusBarTint);
    }
}
