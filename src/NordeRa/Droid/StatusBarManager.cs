/*
 * Sets the status bar color for the current activity and, on API 23 and later, whether its icons
 * are drawn dark. The work is posted to the main thread, so the call returns before the change is
 * applied. Below Lollipop nothing happens, and any error is logged instead of thrown.
 */
using System;
using Xamarin.Forms;
using Android.OS;
using NordeRa.Business.Services;
using Xamarin.Forms.Platform.Android;
using Xamarin.Essentials;

[assembly: Dependency(typeof(NordeRa.Droid.StatusBarManager))]
namespace NordeRa.Droid
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class StatusBarManager : IStatusBarManager
    {
        #pragma warning disable CS0618 // Type or member is obsolete
        public void SetStatusBarColor(Color color, bool darkStatusBarTint)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
                    {
                        return;
                    }

                    var window = Xamarin.Essentials.Platform.CurrentActivity.Window;
                    // A status bar color only shows when the window draws system bar backgrounds
                    // and the status bar is not translucent.
                    window.AddFlags(Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);
                    window.ClearFlags(Android.Views.WindowManagerFlags.TranslucentStatus);

                    if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                    {
                        // LightStatusBar makes the icons dark for use on a light bar. Assigning
                        // the whole value also clears any other UI visibility flags on the decor
                        // view.
                        window.DecorView.SystemUiVisibility = darkStatusBarTint
                            ? Android.Views.StatusBarVisibility.Visible | (Android.Views.StatusBarVisibility)Android.Views.SystemUiFlags.LightStatusBar
                            : Android.Views.StatusBarVisibility.Visible;
                    }

                    window.SetStatusBarColor(color.ToAndroid());
                }
                catch (Exception ex)
                {
                    var logService = Locator.Instance.Get<LogService>(true);
                    logService.LogError(ex);
                }
            });
        }
    }
}
#pragma warning restore CS0618 // Type or member is obsolete
