using Xamarin.Forms;

namespace NordeRa.Shared.Controls
{
    /// <summary>
    /// A navigation page whose push and pop animations are chosen by transition type.
    /// </summary>
    public class TransitionNavigationPage : NavigationPage, ITransitionsSupported
    {
        public TransitionNavigationPage(Page root) : base(root)
        {
        }

        public TransitionType PushTransitionType { get; set; }
        public TransitionType PopTransitionType { get; set; }
    }
}
