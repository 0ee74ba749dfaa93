/*
 * Turns on Android's uniform text autosizing for AutoSizeableLabel elements, using the label's
 * minimum and maximum sizes in sp.
 */
using Android.Content;
using Android.Util;
using AndroidX.Core.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using NordeRa.Business.Services;
using NordeRa.Shared.Controls;

[assembly: ExportRenderer(typeof(AutoSizeableLabel), typeof(NordeRa.Droid.Renderers.AutoSizeableLabelRenderer))]
namespace NordeRa.Droid.Renderers
{
    public class AutoSizeableLabelRenderer : LabelRenderer
    {
        public AutoSizeableLabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement is not AutoSizeableLabel label || Control is null)
                return;

            // Steps below 1, including zero and negative values, are raised to 1, and fractions
            // are truncated; for example, a step of 2.7 becomes 2.
            var granularity = label.AutoSizeStepGranularity >= 1 ? (int)label.AutoSizeStepGranularity : 1;
            TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(Control, label.AutoSizeMinTextSize,
                label.AutoSizeMaxTextSize, granularity, (int)ComplexUnitType.Sp);
        }
    }
}
