/*
 * Draws DashedBorderFrame elements with a transparent fill and a dashed outline in the frame's
 * border color, with corners rounded by its corner radius.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using NordeRa.Shared.Controls;
using Color = System.Drawing.Color;

[assembly: ExportRenderer(typeof(DashedBorderFrame), typeof(NordeRa.Droid.Renderers.DashedBorderFrameRenderer))]
namespace NordeRa.Droid.Renderers
{
    public class DashedBorderFrameRenderer : Xamarin.Forms.Platform.Android.AppCompat.FrameRenderer
    {
        public DashedBorderFrameRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);

            // Frames that are not DashedBorderFrame keep the base rendering unchanged.
            if (Element is not DashedBorderFrame frame)
                return;

            var cornerRadius = frame.CornerRadius;
            var background = new GradientDrawable();
            // Eight values give an x and a y radius for each of the four corners, all set to the
            // same radius.
            background.SetCornerRadii(new[] { cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius });
            background.SetColor((int)Android.Graphics.Color.Transparent);
            // A 5-pixel stroke made of 20-pixel dashes separated by 20-pixel gaps.
            background.SetStroke(5, frame.BorderColor.ToAndroid(), 20, 20);
            Control.SetBackground(background);
        }
    }
}
