// The Android host's part: launches MainActivity as Android would, then does what a user or the
// shared app does for each job and prints what the Android views end up with.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Android;
using Android.Graphics.Drawables;
using Android.Views.InputMethods;
using Android.Widget;
using NordeRa;
using NordeRa.Droid;
using NordeRa.Droid.Renderers.HtmlLabel;
using NordeRa.Shared.Controls;
using NordeRa.Shared.Messages;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Label = Xamarin.Forms.Label;

// Launching runs MainActivity.OnCreate, which stores the activity in Instance and loads App. Every
// later step renders into or reads from this one activity, so it has to come first.
var activity = StandInDevice.Launch<MainActivity>();
// Render asks Xamarin.Forms for the renderer of a shared element, built with the activity as its
// context, and returns that renderer's native view.
Android.Views.View Render(VisualElement element) => Platform.CreateRendererWithContext(element, activity).View;
// Control assumes the rendered view is a ViewGroup whose first child is the native widget. The
// cast through object lets any T be asked for, and a wrong T fails with an invalid cast at run
// time.
T Control<T>(VisualElement element) => (T)(object)((Android.Views.ViewGroup)Render(element)).GetChildAt(0);
// Step 1 checks that OnCreate stored this very activity in Instance, and names the type of the
// first view in the window's decor view.
Console.WriteLine($"1. Start: Instance set {MainActivity.Instance == activity}, page rendered by {activity.Window.DecorView.GetChildAt(0).GetType().Name}");

var deviceInfo = DependencyService.Get<IDeviceInfo>();
var keyboard = InputMethodManager.FromContext(activity);
// The field is made with the activity as context, so the keyboard is shown for the activity's
// window; IsKeyboardShown before and after DismissKeyboard shows whether the call hid it.
var field = new EditText(activity);
field.RequestFocus();
keyboard.ShowSoftInput(field, ShowFlags.Implicit);
Console.Write($"2. DeviceInfo: keyboard shown {keyboard.IsKeyboardShown}");
deviceInfo.DismissKeyboard();
Console.WriteLine($", after DismissKeyboard {keyboard.IsKeyboardShown}; IsIOSDeviceVersionLowerThan14 {deviceInfo.IsIOSDeviceVersionLowerThan14()}");
deviceInfo.OpenLocationSettings();
deviceInfo.OpenStoreListing("com.nordera.app");
// StoreAppInstalled changes between the listing call and the review call, so the two run without
// and with a store app; StartedIntents then lists only the intents that actually started.
StandInDevice.StoreAppInstalled = true;
deviceInfo.OpenStoreReviewPage("com.nordera.app");
Console.WriteLine("   started (settings; store with no store app; store app installed):\n   " + string.Join("\n   ", StandInDevice.StartedIntents));

// Step 3 passes true as the dark tint flag, then reads back the window flags, the status bar
// colour as eight hex digits and the decor view's system UI visibility in hex.
DependencyService.Get<IStatusBarManager>().SetStatusBarColor(Color.FromHex("#1565C0"), true);
Console.WriteLine($"3. StatusBarManager: flags {activity.Window.Flags}, colour #{activity.Window.StatusBarColor:X8}, visibility {(int)activity.Window.DecorView.SystemUiVisibility:X} (light status bar)");

DependencyService.Get<IToast>().Show("Payment saved");
// Only the last recorded toast is read, so an earlier toast cannot be mistaken for this one.
Console.WriteLine($"4. Toast: \"{StandInDevice.Toasts.Last().Text}\" ({StandInDevice.Toasts.Last().Duration})");

var label = new Label { Text = "Total" };
var labelView = Control<TextView>(label);
// Text changes after rendering, so the printed description shows whether the renderer follows
// later property changes rather than only the first value.
label.Text = "Total: 42 EUR";
Console.Write($"5. Label: description \"{labelView.ContentDescription}\"");
// The automation name and help text are also set after rendering, to show whether they reach the
// native view later as its description and hint.
AutomationProperties.SetName(label, "Total amount");
AutomationProperties.SetHelpText(label, "Amount due this month");
Console.WriteLine($", with automation name \"{labelView.ContentDescription}\", hint \"{labelView.Hint}\"");

// The step 2.7 is not a whole number, and the native view stores ints, so the print shows how it
// was rounded and scaled; at 2 px a sp, 12 and 40 sp would read as 24 and 80 px.
var autoSize = Control<TextView>(new AutoSizeableLabel { AutoSizeMinTextSize = 12, AutoSizeMaxTextSize = 40, AutoSizeStepGranularity = 2.7 });
Console.WriteLine($"6. AutoSizeableLabel 12..40 sp step 2.7: {autoSize.AutoSizeTextType} {autoSize.AutoSizeMinTextSize}..{autoSize.AutoSizeMaxTextSize} px step {autoSize.AutoSizeStepGranularity} px (2 px a sp)");

var picker = Control<EditText>(new BorderlessPicker { Image = "picker_icon" });
// The cast expects that, with an Image set, the background is a LayerDrawable whose layer at index
// 1 is a BitmapDrawable; its bitmap size and gravity show where the icon went.
var icon = (BitmapDrawable)((LayerDrawable)picker.Background).GetDrawable(1);
// A second picker with no Image is rendered on its own, to show whether the EditText's starting
// background is removed or kept.
Console.WriteLine($"7. BorderlessPicker: icon {icon.Bitmap.Width}x{icon.Bitmap.Height} {icon.Gravity}, padding {picker.PaddingLeft},{picker.PaddingTop},{picker.PaddingRight},{picker.PaddingBottom}; " +
	$"without Image the underline is {(Control<EditText>(new BorderlessPicker()).Background == null ? "cleared" : "kept")}");

var radio = Control<Android.Widget.RadioButton>(new Xamarin.Forms.RadioButton { Content = new Label { Text = "Pay monthly" } });
// GetColorForState is asked once with the checked state and once with an empty state set, which
// gives the checked and unchecked tints; 0 comes back when no spec matches.
Console.WriteLine($"8. RadioButton: text \"{radio.Text}\", tint checked #{radio.ButtonTintList.GetColorForState(new[] { Android.Resource.Attribute.StateChecked }, 0):X8}, unchecked #{radio.ButtonTintList.GetColorForState(new int[0], 0):X8}");

var frame = Render(new CustomShadowFrame { HasShadow = true });
// Z is Elevation plus TranslationZ, so when the two printed values differ, a translation was set
// as well.
Console.WriteLine($"9. CustomShadowFrame: elevation {frame.Elevation}, Z {frame.Z}");

var dashed = (GradientDrawable)Render(new DashedBorderFrame { CornerRadius = 8, BorderColor = Color.Red }).Background;
Console.WriteLine($"10. DashedBorderFrame: fill #{dashed.FillColor:X8}, radii {string.Join(",", dashed.GetCornerRadii())}, stroke {dashed.StrokeWidth} px {dashed.StrokeColor} dashes {dashed.StrokeDashWidth}/{dashed.StrokeDashGap}");

// The key is the message type's name, the same key MessageBase.Send uses, so a message sent while
// navigating prints on the same output line.
MessagingCenter.Subscribe<ApproveNowActionMessage>(activity, nameof(ApproveNowActionMessage), message => Console.Write($"    message {message.Action} for {message.Url}"));
var webView = Control<Android.Webkit.WebView>(new Xamarin.Forms.WebView { Source = "https://pay.example/approve-now" });
Console.WriteLine($"11. WebView: showing {webView.Url}");
// The first link's last segment names Approve and the second names no action; the Url printed
// after each shows which one the client took over and which one loaded.
foreach (var url in new[] { "https://pay.example/approve-now/Approve", "https://pay.example/approve-now/details" })
{
	webView.NavigateFromPage(url);
	Console.WriteLine($"; showing {webView.Url}");
}

var timePicker = new Xamarin.Forms.TimePicker { Time = new TimeSpan(9, 50, 0), Format = "h:mm tt" };
var timeRenderer = (SpinnerTimePickerRenderer)Render(timePicker);
// MinuteInterval is set before the tap, so the dialog that PerformClick opens is built with
// 15-minute steps.
timeRenderer.MinuteInterval = 15;
timeRenderer.Control.PerformClick();
// This is whatever dialog last called Show on the device, cast to the app's interval dialog.
var dialog = (TimePickerDialogIntervals)StandInDevice.ShownDialog;
// The minute NumberPicker is found through the framework id "minute", searched down the dialog's
// view tree.
var minutes = (NumberPicker)dialog.View.FindViewById(Android.Content.Res.Resources.System.GetIdentifier("minute", "id", "android"));
// The displayed values and the current index show how 9:50 was mapped onto the steps.
Console.Write($"12. TimePicker tap at 9:50, interval 15: minutes [{string.Join(" ", minutes.GetDisplayedValues())}] at index {minutes.Value}");
((Android.Widget.TimePicker)dialog.View).Hour = 14;
// The hour is set directly to 14 and the minute picker to index 2, the third displayed value;
// pressing the positive button then shows how an index is turned back into minutes in Time and in
// the text.
minutes.Value = 2;
dialog.OnClick(dialog, (int)Android.Content.DialogButtonType.Positive);
Console.WriteLine($"; picked 14 and index 2: Time {timePicker.Time}, text \"{timeRenderer.Control.Text}\"");

// App's constructor sets MainPage to a TransitionNavigationPage, and this cast depends on that.
var navigationPage = (TransitionNavigationPage)Xamarin.Forms.Application.Current.MainPage;
navigationPage.PushTransitionType = TransitionType.SlideFromRightToLeft;
navigationPage.PopTransitionType = TransitionType.SlideFromLeftToRight;
// Each push or pop is awaited with Wait, so its transaction commits before the next one starts and
// Committed keeps them in call order.
navigationPage.PushAsync(new ContentPage()).Wait();
navigationPage.PopAsync().Wait();
navigationPage.PushTransitionType = TransitionType.FadeOut;
navigationPage.PushAsync(new ContentPage()).Wait();
// The custom animations of each committed transaction print in order: push, pop, then the push
// with FadeOut.
Console.WriteLine("13. NavigationPage animations (push, pop, push with FadeOut): " + string.Join("; ", activity.SupportFragmentManager.Committed.Select(t => $"[{string.Join(",", t.CustomAnimations)}]")));

// The calls are chained, ul to div and then li to p; the sample carries class and id attributes,
// so the output shows whether they survive.
Console.WriteLine($"14. ReplaceTag: {"<ul class=\"steps\"><li id=\"a\">Pay</li></ul>".ReplaceTag("ul", "div").ReplaceTag("li", "p")}");
var png = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "drawable", "picker_icon.png"));
var server = new HttpListener();
server.Prefixes.Add("http://127.0.0.1:8765/");
server.Start();
// BeginGetContext is called once, so the listener answers a single request, with the PNG bytes,
// and then closes the response.
server.BeginGetContext(result =>
{
	var context = server.EndGetContext(result);
	context.Response.OutputStream.Write(png);
	context.Response.Close();
}, null);
// The first URL points at the listener's port; this code starts no listener on the second port, so
// that download fails.
foreach (var url in new[] { "http://127.0.0.1:8765/picture.png", "http://127.0.0.1:8766/picture.png" })
{
	// GetDrawable returns a placeholder at once, and the drawable is filled in later off this
	// thread.
	var placeholder = (UrlDrawable)new UrlImageParser(new TextView(activity)).GetDrawable(url);
	// SpinUntil gives up after 3000 ms and returns false without throwing, so a failed download
	// prints as "left empty".
	SpinWait.SpinUntil(() => placeholder.Drawable != null, 3000);
	Console.WriteLine($"    image {url}: placeholder {(placeholder.Drawable == null ? "left empty" : "filled")}, bounds {placeholder.Bounds.Width()}x{placeholder.Bounds.Height()}");
}

// CloseApplication runs last. The output checks whether the activity is finishing and compares the
// process id the device recorded as killed with this process's own id.
deviceInfo.CloseApplication();
Console.WriteLine($"2. CloseApplication: activity finished {activity.IsFinishing}, process {StandInDevice.KilledProcesses.Last()} killed (this one is {Environment.ProcessId})");
