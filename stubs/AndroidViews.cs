// Stand-in for the Android platform (Mono.Android): views, widgets, the web view, resources and units.
// Only the members the app calls; each view keeps the state a device would show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;

namespace Android.Views
{
	[Flags]
	public enum WindowManagerFlags { TranslucentStatus = 0x04000000, DrawsSystemBarBackgrounds = unchecked((int)0x80000000) }

	public enum StatusBarVisibility { Visible = 0 }

	public enum SystemUiFlags { LightStatusBar = 0x2000 }

	public enum GravityFlags { Right = 5 }

	public class View : Java.Lang.Object
	{
		public View(Context context) => Context = context;

		public Context Context { get; }
		public Resources Resources => Context.Resources;
		public int Id { get; set; }
		public string ContentDescription { get; set; }
		public Drawable Background { get; set; }
		public int PaddingLeft { get; private set; }
		public int PaddingTop { get; private set; }
		public int PaddingRight { get; private set; }
		public int PaddingBottom { get; private set; }
		public float Elevation { get; set; }
		public float TranslationZ { get; set; }
		public float Z => Elevation + TranslationZ;
		public StatusBarVisibility SystemUiVisibility { get; set; }
		/// <summary>
		/// Here any view made with an activity context gets the activity's token, attached or not;
		/// on Android the token is null until the view is attached to a window.
		/// </summary>
		public IBinder WindowToken => (Context as App.Activity)?.Token;

		public event EventHandler Click;

		public void SetBackground(Drawable background) => Background = background;

		public void SetPadding(int left, int top, int right, int bottom) => (PaddingLeft, PaddingTop, PaddingRight, PaddingBottom) = (left, top, right, bottom);

		public void SetZ(float z) => TranslationZ = z - Elevation;

		public bool RequestFocus()
		{
			if (Context is App.Activity activity)
				activity.CurrentFocus = this;
			// Succeeds for any view with an activity context; Android also needs the view to be
			// focusable and in a window.
			return Context is App.Activity;
		}

		public bool PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return Click != null;
		}

		public virtual View FindViewById(int id) => Id == id ? this : null;
	}

	public class ViewGroup : View
	{
		readonly List<View> _children = new List<View>();

		public ViewGroup(Context context) : base(context) { }

		public View GetChildAt(int index) => _children[index];

		public void AddView(View child) => _children.Add(child);

		public void RemoveAllViews() => _children.Clear();

		public override View FindViewById(int id) => base.FindViewById(id) ?? _children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
	}

	public class Window
	{
		public Window(Context context) => DecorView = new ViewGroup(context);

		public WindowManagerFlags Flags { get; private set; }
		public ViewGroup DecorView { get; }
		public int StatusBarColor { get; private set; }

		public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

		public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;

		public void SetStatusBarColor(Color color) => StatusBarColor = color.ToArgb();
	}
}

namespace Android.Util
{
	public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }
}

namespace Android.Content.Res
{
	/// <summary>A drawable id is named by the app's Resource.Drawable and read from Resources/drawable.</summary>
	public class Resources
	{
		static readonly Dictionary<string, int> SystemIds = new Dictionary<string, int> { ["android:id/hour"] = 0x01020300, ["android:id/minute"] = 0x01020301 };
		readonly Assembly _app;

		public Resources(Assembly app) => _app = app;

		public static Resources System { get; } = new Resources(null);

		public class Theme { }

		public int GetIdentifier(string name, string defType, string defPackage) =>
			SystemIds.TryGetValue($"{defPackage}:{defType}/{name}", out var id) ? id : 0;

		public Drawable GetDrawable(int id, Theme theme)
		{
			var name = _app?.GetTypes().FirstOrDefault(t => t.FullName.EndsWith("Resource+Drawable"))?
				.GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == id)?.Name;
			var path = global::System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "drawable", name + ".png");
			if (name == null || !File.Exists(path))
				throw new FileNotFoundException($"Resource ID #0x{id:x}", path);
			return new BitmapDrawable(this, BitmapFactory.DecodeFile(path));
		}
	}

	public class ColorStateList
	{
		readonly int[][] _states;
		readonly int[] _colors;

		public ColorStateList(int[][] states, int[] colors)
		{
			_states = states;
			_colors = colors;
		}

		/// <summary>The first spec whose positive states are all set and negative ones all unset.</summary>
		public int GetColorForState(int[] stateSet, int defaultColor)
		{
			for (var i = 0; i < _states.Length; i++)
				if (_states[i].All(s => s > 0 ? stateSet.Contains(s) : !stateSet.Contains(-s)))
					return _colors[i];
			return defaultColor;
		}
	}
}

namespace Android.Widget
{
	public enum ToastLength { Short = 0, Long = 1 }

	public enum AutoSizeTextType { None = 0, Uniform = 1 }

	public class TextView : View
	{
		/// <summary>Pixels per sp and dp on the stand-in screen.</summary>
		internal const float Density = 2;

		public TextView(Context context) : base(context) { }

		public string Text { get; set; }
		public string Hint { get; set; }
		public AutoSizeTextType AutoSizeTextType { get; private set; }
		public int AutoSizeMinTextSize { get; private set; } = -1;
		public int AutoSizeMaxTextSize { get; private set; } = -1;
		public int AutoSizeStepGranularity { get; private set; } = -1;

		public void SetAutoSizeTextTypeUniformWithConfiguration(int autoSizeMinTextSize, int autoSizeMaxTextSize, int autoSizeStepGranularity, int unit)
		{
			// Any unit other than px is scaled by the fixed Density of 2, so 12 and 40 sp become
			// 24 and 80 px, and nothing checks the range. Android converts with the display
			// metrics for the unit and throws for a step of zero or less or a max that is not
			// above the min.
			var scale = unit == (int)Util.ComplexUnitType.Px ? 1 : Density;
			AutoSizeTextType = AutoSizeTextType.Uniform;
			AutoSizeMinTextSize = (int)Math.Round(autoSizeMinTextSize * scale);
			AutoSizeMaxTextSize = (int)Math.Round(autoSizeMaxTextSize * scale);
			AutoSizeStepGranularity = (int)Math.Round(autoSizeStepGranularity * scale);
		}
	}

	public class EditText : TextView
	{
		/// <summary>Starts with an underline background.</summary>
		public EditText(Context context) : base(context) => Background = new ShapeDrawable();
	}

	public class RadioButton : TextView
	{
		public RadioButton(Context context) : base(context) { }

		public ColorStateList ButtonTintList { get; set; }
	}

	public class NumberPicker : View
	{
		string[] _displayedValues;

		public NumberPicker(Context context) : base(context) { }

		public int MinValue { get; set; }
		public int MaxValue { get; set; }
		/// <summary>
		/// Stored as given in this stub; Android clamps Value to MinValue..MaxValue.
		/// </summary>
		public int Value { get; set; }

		/// <summary>
		/// Takes any array here; Android throws when the array holds fewer than MaxValue minus
		/// MinValue plus one values.
		/// </summary>
		public void SetDisplayedValues(string[] displayedValues) => _displayedValues = displayedValues;

		public string[] GetDisplayedValues() => _displayedValues;
	}

	/// <summary>A spinner time picker: an hour and a minute NumberPicker under the framework's ids.</summary>
	public class TimePicker : ViewGroup
	{
		readonly NumberPicker _hour, _minute;

		public TimePicker(Context context) : base(context)
		{
			// The hour picker spans 0..23 even when Is24HourView is false; in 12-hour mode
			// Android's spinner shows 1..12 with a separate AM/PM picker.
			_hour = new NumberPicker(context) { Id = Resources.System.GetIdentifier("hour", "id", "android"), MaxValue = 23 };
			_minute = new NumberPicker(context) { Id = Resources.System.GetIdentifier("minute", "id", "android"), MaxValue = 59 };
			AddView(_hour);
			AddView(_minute);
		}

		public bool Is24HourView { get; set; }
		public int Hour { get => _hour.Value; set => _hour.Value = value; }
		public int Minute { get => _minute.Value; set => _minute.Value = value; }
	}

	public class Toast
	{
		Toast(string text, ToastLength duration)
		{
			Text = text;
			Duration = duration;
		}

		public string Text { get; }
		public ToastLength Duration { get; }

		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text, duration);

		public void Show() => StandInDevice.Toasts.Add(this);
	}
}

namespace Android.Text
{
	public class Html
	{
		public interface IImageGetter
		{
			Drawable GetDrawable(string source);
		}
	}
}

namespace Android.Webkit
{
	public interface IWebResourceRequest
	{
		Android.Net.Uri Url { get; }
	}

	public class WebViewClient : Java.Lang.Object
	{
		public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;
	}

	public class WebView : View
	{
		WebViewClient _client;

		public WebView(Context context) : base(context) { }

		public string Url { get; private set; }

		public void SetWebViewClient(WebViewClient client) => _client = client;

		public void LoadUrl(string url) => Url = url;

		/// <summary>A link followed on the page: the client may take it over, else it loads.</summary>
		public void NavigateFromPage(string url)
		{
			if (_client?.ShouldOverrideUrlLoading(this, new Request(url)) != true)
				Url = url;
		}

		class Request : IWebResourceRequest
		{
			public Request(string url) => Url = Android.Net.Uri.Parse(url);

			public Android.Net.Uri Url { get; }
		}
	}
}
