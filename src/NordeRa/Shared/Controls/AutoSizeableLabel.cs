/*
 * Adds three bindable properties to a Label, for a platform renderer to read when it sets up
 * auto-sizing text: a minimum and a maximum size, by default 12 and 112, and a step granularity,
 * by default 1.0.
 */
using Xamarin.Forms;

namespace NordeRa.Shared.Controls
{
    /// <summary>
    /// A label whose text shrinks or grows to fit, between the min and max sizes (sp) in steps of the
    /// granularity.
    /// </summary>
    public class AutoSizeableLabel : Label
    {
        /// <summary>
        /// Typed int, so whole sizes only; GetValue returns 12 until a value is set.
        /// </summary>
        public static readonly BindableProperty AutoSizeMinTextSizeProperty =
            BindableProperty.Create(nameof(AutoSizeMinTextSize), typeof(int), typeof(AutoSizeableLabel), 12);

        public static readonly BindableProperty AutoSizeMaxTextSizeProperty =
            BindableProperty.Create(nameof(AutoSizeMaxTextSize), typeof(int), typeof(AutoSizeableLabel), 112);

        /// <summary>
        /// Typed double, unlike the two int bounds, so a step such as 2.7 reaches the renderer
        /// unrounded.
        /// </summary>
        public static readonly BindableProperty AutoSizeStepGranularityProperty =
            BindableProperty.Create(nameof(AutoSizeStepGranularity), typeof(double), typeof(AutoSizeableLabel), 1.0);

        public int AutoSizeMinTextSize
        {
            get => (int)GetValue(AutoSizeMinTextSizeProperty);
            set => SetValue(AutoSizeMinTextSizeProperty, value);
        }

        public int AutoSizeMaxTextSize
        {
            get => (int)GetValue(AutoSizeMaxTextSizeProperty);
            set => SetValue(AutoSizeMaxTextSizeProperty, value);
        }

        public double AutoSizeStepGranularity
        {
            get => (double)GetValue(AutoSizeStepGranularityProperty);
            set => SetValue(AutoSizeStepGranularityProperty, value);
        }
    }
}
