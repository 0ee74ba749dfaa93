/*
 * Exercises the approval web view and the service that maps URLs to actions, the time picker and
 * its interval dialog, and page transitions on push and pop. It also covers tag renaming and
 * asynchronous image loading for HTML labels. The web test subscribes to MessagingCenter and
 * unsubscribes before asserting; the image test serves a PNG from a local HttpListener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.Content;
using Android.Widget;
using NordeRa.Droid.Renderers.HtmlLabel;
using NordeRa.Shared.Controls;
using NordeRa.Shared.Messages;
using NordeRa.UI.PPL.Enums;
using NordeRa.UI.PPL.UiServices;
using Xamarin.Forms;
using Xunit;

namespace NordeRa.Droid.Tests
{
	public class WebTimeNavigationHtmlTests
	{
		const string Page = "https://pay.example/approve-now";
		readonly MainActivity _activity = Host.Start();

		[Fact]
		public void WebViewSendsEachNavigationAndCancelsOnlyActionUrls()
		{
			var messages = new List<(ApproveNowAction, string)>();
			MessagingCenter.Subscribe<ApproveNowActionMessage>(this, nameof(ApproveNowActionMessage), m => messages.Add((m.Action, m.Url)));
			var webView = Host.Control<Android.Webkit.WebView>(new Xamarin.Forms.WebView { Source = Page });

			webView.NavigateFromPage(Page + "/Approve");
			// An Approve URL is expected to be cancelled, so the page stays put, while the details
			// URL loads. Both still send a message, the second with action None.
			Assert.Equal(Page, webView.Url);
			webView.NavigateFromPage(Page + "/details");
			Assert.Equal(Page + "/details", webView.Url);
			MessagingCenter.Unsubscribe<ApproveNowActionMessage>(this, nameof(ApproveNowActionMessage));
			Assert.Equal(new[] { (ApproveNowAction.Approve, Page + "/Approve"), (ApproveNowAction.None, Page + "/details") }, messages);
		}

		[Fact]
		public void ApprovalActionIsTheLastPathSegmentCaseIgnored()
		{
			var service = new ApprovalService();

			// Only the last path segment counts, with case ignored and the query dropped:
			// REJECT?id=7 gives Reject, and a reject segment followed by details gives None.
			Assert.Equal(ApproveNowAction.Reject, service.GetActionAccordingUrl(Page + "/REJECT?id=7"));
			Assert.Equal(ApproveNowAction.None, service.GetActionAccordingUrl("https://pay.example/reject/details"));
			Assert.Equal(ApproveNowAction.None, service.GetActionAccordingUrl(""));
			Assert.False(service.IsViewShouldBeRedirected("https://pay.example/Cancel"));
		}

		static string TapPickAndPressOk(Xamarin.Forms.TimePicker timePicker, int hour, int minute)
		{
			var control = Host.Control<EditText>(timePicker);
			control.PerformClick();
			// The tap is expected to show the interval dialog, which StandInDevice keeps as the
			// shown dialog.
			var dialog = Assert.IsType<TimePickerDialogIntervals>(StandInDevice.ShownDialog);
			PickAndPressOk(dialog, hour, minute);
			return control.Text;
		}

		static void PickAndPressOk(TimePickerDialogIntervals dialog, int hour, int minute)
		{
			((Android.Widget.TimePicker)dialog.View).Hour = hour;
			((Android.Widget.TimePicker)dialog.View).Minute = minute;
			dialog.OnClick(dialog, (int)DialogButtonType.Positive);
		}

		[Fact]
		public void TimePickerTapOpensTheDialogAndWritesThePickedTimeInTheElementsFormat()
		{
			var timePicker = new Xamarin.Forms.TimePicker { Format = "HH:mm" };
			StandInDevice.Uses24HourClock = false;

			Assert.Equal("14:05", TapPickAndPressOk(timePicker, 14, 5));
			Assert.Equal(new TimeSpan(14, 5, 0), timePicker.Time);
			// The text follows the element's format, not the device clock: on a 12-hour device,
			// HH:mm still gives 14:05.
			Assert.Equal("2:05 PM", TapPickAndPressOk(new Xamarin.Forms.TimePicker { Format = "h:mm tt" }, 14, 5));
			Assert.False(((Android.Widget.TimePicker)((TimePickerDialogIntervals)StandInDevice.ShownDialog).View).Is24HourView);
		}

		[Fact]
		public void IntervalDialogShowsSteppedMinutesAndMapsTheIndexBack()
		{
			var picked = TimeSpan.Zero;
			var dialog = TimePickerDialogIntervals.Create(15, _activity, Resource.Style.DialogTheme, (s, e) => picked = new TimeSpan(e.HourOfDay, e.Minute, 0), 9, 50, true);
			var minutes = (NumberPicker)dialog.View.FindViewById(Android.Content.Res.Resources.System.GetIdentifier("minute", "id", "android"));

			Assert.Equal(new[] { "00", "15", "30", "45" }, minutes.GetDisplayedValues());
			// With a step of 15 the wheel shows four values, and the initial minute 50 is expected
			// at index 3, the 45 entry.
			Assert.Equal(3, minutes.Value);
			// Minute here is a wheel index: index 2 maps back to 2 × 15 = 30 minutes.
			PickAndPressOk(dialog, 9, 2);
			Assert.Equal(new TimeSpan(9, 30, 0), picked);
		}

		[Fact]
		public async Task NavigationPushAndPopUseThePagesTransitions()
		{
			var page = (TransitionNavigationPage)Xamarin.Forms.Application.Current.MainPage;
			page.PushTransitionType = TransitionType.Fade;
			page.PopTransitionType = TransitionType.SlideFromBottomToTop;

			await page.PushAsync(new ContentPage());
			await page.PopAsync();
			page.PushTransitionType = TransitionType.FadeOut;
			await page.PushAsync(new ContentPage());

			// There is one committed transaction each for the push, the pop and the second push,
			// and FadeOut expects no custom animations. The fade push uses its first id for enter
			// and pop exit, and its second for exit and pop enter.
			Assert.Equal(new[] { new[] { 2130772008, 2130772009, 2130772009, 2130772008 }, new[] { 2130771996, 2130772005, 2130771999, 2130772002 }, new int[0] },
				_activity.SupportFragmentManager.Committed.Select(t => t.CustomAnimations));
		}

		[Fact]
		public void ReplaceTagRenamesTagsKeepingAttributes()
		{
			Assert.Equal("<div class=\"steps\"><p id=\"a\">Pay</p></div>", "<ul class=\"steps\"><li id=\"a\">Pay</li></ul>".ReplaceTag("ul", "div").ReplaceTag("li", "p"));
		}

		[Fact]
		public void ImageGetterFillsThePlaceholderFromTheServedPngAndLeavesItEmptyOnFailure()
		{
			var server = new HttpListener();
			server.Prefixes.Add("http://127.0.0.1:8775/");
			server.Start();
			server.BeginGetContext(result =>
			{
				var context = server.EndGetContext(result);
				context.Response.OutputStream.Write(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "drawable", "picker_icon.png")));
				context.Response.Close();
			}, null);
			var container = new TextView(_activity);

			var placeholder = (UrlDrawable)new UrlImageParser(container).GetDrawable("http://127.0.0.1:8775/picture.png");
			// Loading runs in the background, so the test polls for up to five seconds for the
			// placeholder to be filled.
			Assert.True(SpinWait.SpinUntil(() => placeholder.Drawable != null, 5000));
			Assert.Equal((48, 48), (placeholder.Bounds.Width(), placeholder.Bounds.Height()));
			server.Stop();
			var failed = new UrlDrawable();
			// With the server stopped the download fails; its error output is captured, and the
			// placeholder is expected to stay empty.
			Host.StandardError(() => new ImageGetterAsyncTask(failed, container).Execute("http://127.0.0.1:8775/picture.png").GetResult());
			Assert.Null(failed.Drawable);
		}
	}
}
