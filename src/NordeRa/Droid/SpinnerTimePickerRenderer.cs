/*
 * Replaces the Android TimePicker control so that tapping it opens a spinner-style dialog whose
 * minute wheel moves in steps of MinuteInterval. The renderer builds the dialog through
 * TimePickerDialogIntervals.Create, which stores the interval in a static field that SetView reads
 * later. The dialog converts real minutes to wheel indexes on the way in and back on the way out.
 * FixSpinner swaps the platform's time picker delegate for the spinner delegate by Java
 * reflection, and the chosen time flows back through OnFinalTimeSet into the element and its
 * displayed text.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Text.Format;
using Android.Views;
using Android.Widget;

using Java.Lang;

using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using CurrentActivity = Plugin.CurrentActivity.CrossCurrentActivity;

[assembly: ExportRenderer(typeof(Xamarin.Forms.TimePicker), typeof(NordeRa.Droid.SpinnerTimePickerRenderer))]
namespace NordeRa.Droid
{
    [Preserve(AllMembers = true)]
    public class SpinnerTimePickerRenderer : TimePickerRenderer
    {
        /// <summary>
        /// Minutes per wheel step; 1 leaves the normal 0–59 minute wheel.
        /// </summary>
        public int MinuteInterval { get; set; } = 1;

        public SpinnerTimePickerRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.TimePicker> e)
        {
            base.OnElementChanged(e);

            try
            {
                // A fresh native control is created and given its own click handler, which opens
                // the interval dialog.
                var nativeControl = CreateNativeControl();

                nativeControl.Click += (sender, ea) =>
                {
                    // 24-hour mode is used when the element format is exactly HH:mm or the device
                    // is set to 24-hour time.
                    var is24HourFormat = Element.Format == "HH:mm" || DateFormat.Is24HourFormat(Context);

                    TimePickerDialogIntervals.Create(MinuteInterval, CurrentActivity.Current.Activity, Resource.Style.DialogTheme, OnFinalTimeSet, Element.Time.Hours, Element.Time.Minutes, is24HourFormat)
                                             .Show();
                };

                SetNativeControl(nativeControl);
            }
            catch (System.Exception)
            {
            }
        }

        void OnFinalTimeSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {

            try
            {
                // Seconds are set to 0; the dialog has already turned the wheel index back into
                // real minutes.
                Element.Time = new TimeSpan(e.HourOfDay, e.Minute, 0);

                var is24Hours = Element.Format == "HH:mm" || DateFormat.Is24HourFormat(Context);
                // Formatted with the invariant culture, using the element's own Format in 12-hour
                // mode; NativeSizeChanged then lets the layout remeasure for the new text.
                Control.Text = DateTime.Today.Add(Element.Time).ToString(is24Hours ? "HH:mm" : Element.Format, System.Globalization.CultureInfo.InvariantCulture);

                Element.NativeSizeChanged();
            }
            catch (System.Exception)
            {
            }
        }
    }

    [Preserve(AllMembers = true)]
    public class TimePickerDialogIntervals : TimePickerDialog
    {
        /// <summary>
        /// Static so that SetView can read the interval; Create writes it before the instance is
        /// built, and each new dialog overwrites it.
        /// </summary>
        static int _minuteInterval = 1;

        public static TimePickerDialogIntervals Create(int minuteInterval, Context context, int theme, EventHandler<TimePickerDialog.TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView)
        {
            _minuteInterval = minuteInterval;
            return new TimePickerDialogIntervals(_minuteInterval, context, theme, callBack, hourOfDay, minute, is24HourView);
        }

        /// <summary>
        /// The wheel works in indexes, not minutes: the start minute is divided by the interval and
        /// the chosen index multiplied back. With interval 15, minute 37 opens at index 2 (shown as
        /// 30), and picking index 3 reports 45.
        /// </summary>
        public TimePickerDialogIntervals(int minuteInterval, Context context, int theme, EventHandler<TimePickerDialog.TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context, theme, (sender, e) => callBack(sender, new TimePickerDialog.TimeSetEventArgs(e.HourOfDay, e.Minute * minuteInterval)), hourOfDay, minute / minuteInterval, is24HourView)
        {

        }

        public override void SetView(Android.Views.View timePickerView)
        {
            try
            {
                FixSpinner(timePickerView as Android.Widget.TimePicker);

                if (_minuteInterval <= 1)
                {
                    base.SetView(timePickerView);

                    return;
                }

                // The minute NumberPicker is found by the platform id named minute in the android
                // package; if it is absent, the wheel keeps its default values.
                var minutePicker = timePickerView?.FindViewById(Android.Content.Res.Resources.System.GetIdentifier("minute", "id", "android")) as NumberPicker;

                if (minutePicker != null)
                {
                    // Integer division: interval 15 gives the 4 labels 00, 15, 30 and 45 with
                    // MaxValue 3; an interval that does not divide 60, such as 7, gives 8 labels
                    // ending at 49.
                    var displayedValueCount = (60 / _minuteInterval);

                    string[] displayedDescriptions = new string[displayedValueCount];

                    for (int index = 0; index < displayedValueCount; index++)
                    {
                        displayedDescriptions[index] = (index * _minuteInterval).ToString("00");
                    }

                    minutePicker.MinValue = 0;
                    minutePicker.MaxValue = (displayedValueCount - 1);
                    minutePicker.SetDisplayedValues(displayedDescriptions);
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // Runs whether or not the minute setup threw.
                base.SetView(timePickerView);
            }
        }

        void FixSpinner(Android.Widget.TimePicker timePicker)
        {
            try
            {
                if (timePicker == null)
                {
                    return;
                }

                // Below API 24 (N) the delegate is left as it is.
                if (Build.VERSION.SdkInt < BuildVersionCodes.N)
                {
                    return;
                }

                // mDelegate is the TimePicker field that holds its delegate; FindField falls back
                // to matching the field by the delegate type name.
                var delegateField = FindField(typeof(Android.Widget.TimePicker), null, "android.widget.TimePicker$TimePickerDelegate", "mDelegate");

                if (delegateField == null)
                {
                    return;
                }

                var spinnerDelegateClass = Class.ForName("android.widget.TimePickerSpinnerDelegate");
                // Already a spinner delegate, so there is nothing to replace.
                if (spinnerDelegateClass == delegateField.Get(timePicker).Class)
                {
                    return;
                }

                // The old delegate is cleared and its views removed. The spinner delegate is then
                // built from the picker, this dialog's context, no attributes, the TimePickerStyle
                // attribute and 0, and is stored back in the field.
                delegateField.Set(timePicker, null);
                timePicker.RemoveAllViews();
                var constructor = spinnerDelegateClass.GetConstructors()[0];
                constructor.Accessible = true;
                var spinnerDelegate = constructor.NewInstance(timePicker, Context, null, Android.Resource.Attribute.TimePickerStyle, 0);
                delegateField.Set(timePicker, spinnerDelegate);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Looks first for a declared field with the expected name and makes it accessible. If
        /// there is none, it returns the first declared field whose type is fieldType or, when
        /// fieldType is null, the class named by fieldTypeName. Returns null when neither matches.
        /// </summary>
        static Java.Lang.Reflect.Field FindField(Type objectType, Type fieldType, string fieldTypeName, string expectedName)
        {
            var objectClass = Class.FromType(objectType);
            try
            {
                var declaredField = objectClass.GetDeclaredField(expectedName);
                declaredField.Accessible = true;
                return declaredField;
            }
            catch (NoSuchFieldException)
            {
            }

            var fieldClass = fieldType != null ? Class.FromType(fieldType) : Class.ForName(fieldTypeName);
            foreach (var field in objectClass.GetDeclaredFields())
            {
                if (field.Type == fieldClass)
                {
                    field.Accessible = true;
                    return field;
                }
            }
            return null;
        }
    }
}
