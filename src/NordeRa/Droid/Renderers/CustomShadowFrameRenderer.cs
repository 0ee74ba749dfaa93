/*
 * Raises CustomShadowFrame elements that have HasShadow set to an elevation of 20 so Android draws
 * its own shadow. Other frames keep the elevation the base renderer gives them.
 */
using Android.Content;
using Android.Util;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using NordeRa.Shared.Controls;

[assembly: ExportRenderer(typeof(CustomShadowFrame), typeof(NordeRa.Droid.Renderers.CustomShadowFrameRenderer))]
namespace NordeRa.Droid.Renderers
{
    public class CustomShadowFrameRenderer : Xamarin.Forms.Platform.Android.AppCompat.FrameRenderer
    {
        public CustomShadowFrameRenderer(Context context)
                : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement is not CustomShadowFrame frame)
                return;

            if (frame.HasShadow)
            {
                // Android's Z is elevation plus translation Z, so setting elevation to 20 with
                // zero translation makes Z equal 20 as well.
                Elevation = 20;
                TranslationZ = 0;
				SetZ(20);
            }
        }
    }
}
