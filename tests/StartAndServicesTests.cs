/*
 * Starts the app and checks what the Android start-up sets up: Forms running as Android, with the
 * transition navigation page rendered into the window. It also checks the dependency services for
 * device actions, status bar and toasts, through the intents, killed processes and toasts that
 * StandInDevice records.
 */
using System.Linq;
using Android;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using NordeRa.Shared.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace NordeRa.Droid.Tests
{
	public class StartAndServicesTests
	{
		/// <summary>
		/// The field initialiser runs for each test instance, so each test gets its own launched
		/// activity.
		/// </summary>
		readonly MainActivity _activity = Host.Start();

		[Fact]
		public void StartInitialisesFormsAndRendersTheApp()
		{
			Assert.Same(_activity, MainActivity.Instance);
			Assert.Equal(Device.Android, Device.RuntimePlatform);
			var page = Assert.IsType<TransitionNavigationPage>(Xamarin.Forms.Application.Current.MainPage);
			Assert.IsType<TransitionNavigationPageRenderer>(_activity.Window.DecorView.GetChildAt(0));
			// The renderer recorded for the main page is the very view set as the window's
			// content.
			Assert.Same(Platform.GetRenderer(page), _activity.Window.DecorView.GetChildAt(0));
		}

		[Fact]
		public void DeviceInfoDoesItsJobsOnTheDevice()
		{
			var deviceInfo = DependencyService.Get<IDeviceInfo>();
			var keyboard = InputMethodManager.FromContext(_activity);
			var field = new EditText(_activity);
			field.RequestFocus();
			keyboard.ShowSoftInput(field, ShowFlags.Implicit);

			deviceInfo.DismissKeyboard();
			Assert.False(keyboard.IsKeyboardShown);
			deviceInfo.OpenLocationSettings();
			Assert.Equal("android.settings.LOCATION_SOURCE_SETTINGS", StandInDevice.StartedIntents.Last().Action);
			// Without the store app, the review page is expected to open as a web link; with it,
			// the market scheme is used.
			StandInDevice.StoreAppInstalled = false;
			deviceInfo.OpenStoreReviewPage("com.nordera.app");
			Assert.Equal("https://play.google.com/store/apps/details?id=com.nordera.app", StandInDevice.StartedIntents.Last().Data.ToString());
			StandInDevice.StoreAppInstalled = true;
			deviceInfo.OpenStoreListing("com.nordera.app");
			Assert.Equal("market://details?id=com.nordera.app", StandInDevice.StartedIntents.Last().Data.ToString());
			Assert.False(deviceInfo.IsIOSDeviceVersionLowerThan14());
			// Closing both finishes the activity and kills the test's own process id, which
			// StandInDevice records.
			deviceInfo.CloseApplication();
			Assert.True(_activity.IsFinishing);
			Assert.Equal(System.Environment.ProcessId, StandInDevice.KilledProcesses.Last());
		}

		[Fact]
		public void StatusBarManagerColoursTheBarWithDarkIconsOnlyWhenAsked()
		{
			var window = _activity.Window;
			var statusBarManager = DependencyService.Get<IStatusBarManager>();

			statusBarManager.SetStatusBarColor(Color.FromHex("#1565C0"), true);
			// #1565C0 parses with full alpha, giving 0xFF1565C0.
			Assert.Equal((WindowManagerFlags.DrawsSystemBarBackgrounds, unchecked((int)0xFF1565C0)), (window.Flags, window.StatusBarColor));
			Assert.Equal((StatusBarVisibility)SystemUiFlags.LightStatusBar, window.DecorView.SystemUiVisibility);
			statusBarManager.SetStatusBarColor(Color.Black, false);
			// Passing false clears the light-status-bar flag, leaving no UI flags set.
			Assert.Equal(StatusBarVisibility.Visible, window.DecorView.SystemUiVisibility);
		}

		[Fact]
		public void StatusBarManagerWithNoActivityLogsInsteadOfThrowing()
		{
			// Closing the app first leaves the status-bar manager without an activity. The
			// resulting NullReferenceException is expected in the log, not thrown.
			DependencyService.Get<IDeviceInfo>().CloseApplication();

			var error = Host.StandardError(() => DependencyService.Get<IStatusBarManager>().SetStatusBarColor(Color.Red, true));

			Assert.Contains("NullReferenceException", error);
		}

		[Fact]
		public void ToastShowsTheMessageLong()
		{
			DependencyService.Get<IToast>().Show("Payment saved");

			Assert.Equal(("Payment saved", ToastLength.Long), (StandInDevice.Toasts.Last().Text, StandInDevice.Toasts.Last().Duration));
		}
	}
}
