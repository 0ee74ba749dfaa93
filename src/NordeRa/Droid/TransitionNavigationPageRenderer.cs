/*
 * Chooses the fragment animations for NavigationPage pushes and pops on Android. When the page
 * element implements ITransitionsSupported, it supplies separate push and pop TransitionTypes;
 * otherwise FadeOut is used. Each type maps to four animation resource ids handed to the fragment
 * transaction.
 */
using Android.Content;
using Android.OS;
using AndroidX.Fragment.App;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: ExportRenderer(typeof(NavigationPage), typeof(NordeRa.Droid.TransitionNavigationPageRenderer))]
namespace NordeRa.Droid
{
    [Preserve(AllMembers = true)]
    public class TransitionNavigationPageRenderer : NavigationPageRenderer
    {
        const TransitionType DefaultTransitionType = TransitionType.FadeOut;

        public TransitionNavigationPageRenderer(Context context) : base(context) { }

        protected override void SetupPageTransition(FragmentTransaction transaction, bool isPush)
        {
            var element = Element as ITransitionsSupported;

            // Pops use the element's PopTransitionType and pushes its PushTransitionType; without
            // ITransitionsSupported both fall back to DefaultTransitionType.
            var type = element?.PopTransitionType ?? DefaultTransitionType;

            if (isPush && element != null)
            {
                type = element.PushTransitionType;
            }

            switch (type)
            {
                // FadeIn and FadeOut, the default included, set no custom animations here.
                case TransitionType.FadeIn:
                case TransitionType.FadeOut:
                    break;
                case TransitionType.Fade:
                    // Ids are passed as enter, exit, popEnter and popExit; Fade reuses the same
                    // pair in reverse order for the pop.
                    transaction.SetCustomAnimations(
                        2130772008,
                        2130772009,
                        2130772009,
                        2130772008);

                    break;
                case TransitionType.SlideFromLeftToRight:
                    // The two horizontal slides use the same four ids with the push and pop pairs
                    // swapped, so each one's pop pair is the other's push pair; the vertical pair
                    // below is built the same way.
                    transaction.SetCustomAnimations(
                        2130771997,
                        2130772004,
                        2130771998,
                        2130772003);

                    break;
                case TransitionType.SlideFromRightToLeft:
                    transaction.SetCustomAnimations(
                        2130771998,
                        2130772003,
                        2130771997,
                        2130772004);

                    break;
                case TransitionType.SlideFromTopToBottom:
                    transaction.SetCustomAnimations(
                        2130771999,
                        2130772002,
                        2130771996,
                        2130772005);

                    break;
                case TransitionType.SlideFromBottomToTop:
                    transaction.SetCustomAnimations(
                        2130771996,
                        2130772005,
                        2130771999,
                        2130772002);

                    break;
                case TransitionType.SlideOut:
                    // SlideOut and SlideIn each reuse one pair, reversed for the pop, as Fade
                    // does.
                    transaction.SetCustomAnimations(
                        2130772010,
                        2130772011,
                        2130772011,
                        2130772010);

                    break;
                case TransitionType.SlideIn:
                    transaction.SetCustomAnimations(
                        2130772026,
                        2130772027,
                        2130772027,
                        2130772026);

                    break;
            }
        }
    }
}
