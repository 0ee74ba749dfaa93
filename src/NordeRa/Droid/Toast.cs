/*
 * Provides the IToast service on Android through the Forms dependency service, showing each
 * message as a long system toast.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Application = Android.App.Application;

[assembly: Dependency(typeof(NordeRa.Droid.Toast))]

namespace NordeRa.Droid
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class Toast : IToast
    {
        #pragma warning disable CS0618 // Type or member is obsolete
        /// <summary>
        /// Show toast with text
        /// </summary>
        public void Show(string message)
        {
            // Uses the application context, so showing a toast needs no current activity.
            global::Android.Widget.Toast.MakeText(Application.Context, message, ToastLength.Long).Show();
        }
    }
}
#pragma warning restore CS0618 // Type or member is obsolete
