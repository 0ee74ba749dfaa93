/*
 * Android implementation of IDeviceInfo, registered with the Xamarin.Forms DependencyService
 * through the assembly attribute so shared code can resolve it. Methods that need an activity use
 * MainActivity.Instance and skip the call when it is null. Store links go through the private
 * OpenUri, whose result decides whether a fallback URL is tried.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views.InputMethods;

using Xamarin.Forms;
using Xamarin.Forms.Internals;

using CurrentActivity = Plugin.CurrentActivity.CrossCurrentActivity;
using Android.Net;
using System;

[assembly: Dependency(typeof(NordeRa.Droid.DeviceInfo))]
namespace NordeRa.Droid
{
    [Preserve(AllMembers = true)]
    public class DeviceInfo : IDeviceInfo
    {
        public void DismissKeyboard()
        {
            var inputMethodManager = InputMethodManager.FromContext(Android.App.Application.Context);
            var activity = MainActivity.Instance;
            // The keyboard is hidden for the focused view's window; with no activity or no focused
            // view the token passed is null.
            var windowToken = activity != null ? activity.CurrentFocus?.WindowToken : null;
            inputMethodManager.HideSoftInputFromWindow(windowToken, HideSoftInputFlags.None);
        }

        public void CloseApplication()
        {
            try
            {
                // The task's activities are finished first, then the process itself is killed; any
                // exception is swallowed.
                MainActivity.Instance?.FinishAffinity();
                Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
            }
            catch (Exception)
            {
            }
        }

        public void OpenLocationSettings()
        {
            MainActivity.Instance?.StartActivity(new Intent(Android.Provider.Settings.ActionLocationSourceSettings));
        }

        public void OpenStoreListing(string appId)
        {
            OpenStoreReviewPage(appId);
        }

        public void OpenStoreReviewPage(string appId)
        {
            // The market: scheme is tried first; only if opening it throws is the https Play Store
            // page opened instead.
            if (!OpenUri($"market://details?id={appId}"))
            {
                OpenUri($"https://play.google.com/store/apps/details?id={appId}");
            }
        }

        bool OpenUri(string url)
        {
            try
            {
                // An empty url opens nothing but still returns true, so the caller tries no
                // fallback.
                if (!string.IsNullOrEmpty(url))
                {
                    Device.OpenUri(new System.Uri(url));
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void RequestReview()
        {

        }

        public bool IsIOSDeviceVersionLowerThan14()
        {
            return false;
        }
    }
}
