/*
 * The named transitions a navigation page can be given for push and pop.
 */
namespace NordeRa
{
    public enum TransitionType
    {
        FadeIn,
        FadeOut,
        Fade,
        SlideFromLeftToRight,
        SlideFromRightToLeft,
        SlideFromTopToBottom,
        SlideFromBottomToTop,
        SlideOut,
        SlideIn
    }
}
