/*
 * Renders BorderlessPicker on Android either with an icon at the right edge of the field or with
 * no background at all. When the element names an image, the picker's background becomes a layer
 * list of a transparent shape and that image scaled to 30x30, with right padding to make room for
 * it. Otherwise the default background is removed when an element is first attached.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using NordeRa.Shared.Controls;
using AView = Android.Views.View;

[assembly: ExportRenderer(typeof(NordeRa.Shared.Controls.BorderlessPicker), typeof(NordeRa.Droid.Renderers.BordlessPickerRenderer))]
namespace NordeRa.Droid.Renderers
{
    public class BordlessPickerRenderer : PickerRenderer
    {
        private BorderlessPicker _element;

        public BordlessPickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Picker> e)
        {
            base.OnElementChanged(e);

            // A null Element casts to null without error and is caught by the check below.
            _element = (BorderlessPicker)Element;
            if (Control != null && Element != null)
            {
                if (!string.IsNullOrEmpty(_element.Image))
                {
                    Control.Background = AddPickerStyles(_element.Image);
                    Control.SetPadding(5, 0, 100, 0);
                }
                else
                {
                    // Only on first attachment, so reusing the renderer for another element
                    // without an image leaves the current background in place.
                    if (e.OldElement == null)
                    {
                        Control.Background = null;
                    }
                }
            }
        }

        public LayerDrawable AddPickerStyles(string imagePath)
        {
            var gradientBackground = new ShapeDrawable();
            gradientBackground.Paint.Color = Android.Graphics.Color.Transparent;
            var layerDrawable = new LayerDrawable(new Drawable[] { gradientBackground, GetDrawable(imagePath) });
            // Insets only the transparent layer, 5 px from the right; the icon layer keeps full
            // bounds and sits at the right through its gravity.
            layerDrawable.SetLayerInset(0, 0, 0, 5, 0);
            return layerDrawable;
        }

        /// <summary>
        /// Get the drawable named by the image path scaled to 30x30 and aligned right
        /// </summary>
        private BitmapDrawable GetDrawable(string imagePath)
        {
            // The resource is cast to BitmapDrawable, so a drawable of any other kind makes this
            // throw.
            var bitmapDrawable = (BitmapDrawable)Resources.GetDrawable(ResourceManager.GetDrawableByName(imagePath), null);
            Bitmap bitmap = bitmapDrawable.Bitmap;

            var drawable = new BitmapDrawable(Resources, Bitmap.CreateScaledBitmap(bitmap, 30, 30, true));
            drawable.Gravity = GravityFlags.Right;
            return drawable;
        }
    }
}
