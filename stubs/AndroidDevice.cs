// Stand-in for the Android platform (Mono.Android): the device, activities, intents, processes, the
// keyboard, settings and background tasks. Only the members the app calls; each keeps the state a device shows.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android
{
	/// <summary>What the device keeps outside the app; the host sets the store app and the clock.</summary>
	public static class StandInDevice
	{
		public static List<Intent> StartedIntents { get; } = new List<Intent>();
		public static List<Widget.Toast> Toasts { get; } = new List<Widget.Toast>();
		public static List<int> KilledProcesses { get; } = new List<int>();
		public static Dialog ShownDialog { get; internal set; }
		public static bool StoreAppInstalled { get; set; }
		public static bool Uses24HourClock { get; set; }

		/// <summary>Creates the activity and calls its OnCreate, as Android does.</summary>
		public static T Launch<T>() where T : Activity, new()
		{
			var activity = new T();
			// Only OnCreate runs here, with a null bundle; on Android the activity then goes on
			// through onStart and onResume, which this stub never calls.
			activity.PerformCreate(null);
			return activity;
		}

		internal static void Start(Intent intent)
		{
			var scheme = intent.Data?.Scheme;
			// A fixed rule decides here instead of the apps installed: settings actions start, and
			// so do http and https views and, only with StoreAppInstalled, market views. Anything
			// else throws, as Android's startActivity does when no activity matches.
			var handled = intent.Action.StartsWith("android.settings.")
				|| intent.Action == Intent.ActionView && (scheme == "http" || scheme == "https" || scheme == "market" && StoreAppInstalled);
			if (!handled)
				throw new ActivityNotFoundException($"No Activity found to handle {intent}");
			StartedIntents.Add(intent);
		}
	}

	public sealed partial class Resource
	{
		public sealed class Attribute
		{
			public const int StateChecked = 16842912;
			public const int TimePickerStyle = 16843933;
		}
	}
}

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		// The app has no library projects whose ids would need updating.
		public static void UpdateIdValues() { }
	}
}

namespace Android.OS
{
	public class Bundle { }

	public interface IBinder { }

	public class Binder : IBinder { }

	public enum BuildVersionCodes { Lollipop = 21, M = 23, N = 24, P = 28 }

	public static class Build
	{
		public static class VERSION
		{
			/// <summary>
			/// Fixed at P in this stub; on a device it reports the running Android version.
			/// </summary>
			public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
		}
	}

	public static class Process
	{
		public static int MyPid() => Environment.ProcessId;

		/// <summary>
		/// Only records the id in this stub; on Android, killing your own pid ends the process at
		/// once.
		/// </summary>
		public static void KillProcess(int pid) => StandInDevice.KilledProcesses.Add(pid);
	}

	/// <summary>With no looper here, OnPostExecute follows RunInBackground on the worker.</summary>
	public abstract class AsyncTask<TParams, TProgress, TResult> : Java.Lang.Object
	{
		Task<TResult> _task;

		protected abstract TResult RunInBackground(params TParams[] @params);

		protected virtual void OnPostExecute(TResult result) { }

		public AsyncTask<TParams, TProgress, TResult> Execute(params TParams[] @params)
		{
			_task = Task.Run(() =>
			{
				var result = RunInBackground(@params);
				OnPostExecute(result);
				return result;
			});
			return this;
		}

		public TResult GetResult() => _task.Result;
	}
}

namespace Android.Net
{
	public class Uri
	{
		readonly string _uri;

		Uri(string uri) => _uri = uri;

		public static Uri Parse(string uri) => new Uri(uri);

		public string Scheme => _uri.Contains(':') ? _uri.Substring(0, _uri.IndexOf(':')) : null;

		public override string ToString() => _uri;
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
	}
}

namespace Android.Content
{
	public class Context : Java.Lang.Object
	{
		Resources _resources;

		public virtual Resources Resources => _resources ??= new Resources(GetType().Assembly);

		public virtual void StartActivity(Intent intent) => StandInDevice.Start(intent);
	}

	public class Intent
	{
		public const string ActionView = "android.intent.action.VIEW";

		public Intent(string action, Android.Net.Uri uri = null) => (Action, Data) = (action, uri);

		public string Action { get; }
		public Android.Net.Uri Data { get; }

		public override string ToString() => $"Intent {{ act={Action}{(Data == null ? "" : " dat=" + Data)} }}";
	}

	public class ActivityNotFoundException : Exception
	{
		public ActivityNotFoundException(string message) : base(message) { }
	}

	public interface IDialogInterface { }

	public enum DialogButtonType { Positive = -1 }
}

namespace Android.App
{
	public class Application : Context
	{
		public static Context Context { get; } = new Application();
	}

	public class Activity : Context
	{
		internal readonly IBinder Token = new Binder();

		public Activity() => Window = new Window(this);

		public Window Window { get; }
		public View CurrentFocus { get; internal set; }
		public bool IsFinishing { get; private set; }
		public bool IsDestroyed { get; private set; }

		internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

		protected virtual void OnCreate(Bundle savedInstanceState) { }

		public void SetContentView(View view)
		{
			Window.DecorView.RemoveAllViews();
			Window.DecorView.AddView(view);
		}

		/// <summary>Finishes this activity and those below it in the task; the device then destroys them.</summary>
		public void FinishAffinity() => IsFinishing = IsDestroyed = true;
	}

	public class Dialog : IDialogInterface
	{
		public Dialog(Context context) => Context = context;

		public Context Context { get; }
		public bool IsShowing { get; private set; }

		public void Show()
		{
			IsShowing = true;
			StandInDevice.ShownDialog = this;
		}
	}

	public class AlertDialog : Dialog
	{
		public AlertDialog(Context context) : base(context) { }

		public View View { get; private set; }

		public virtual void SetView(View view) => View = view;
	}

	public class TimePickerDialog : AlertDialog
	{
		readonly EventHandler<TimeSetEventArgs> _callBack;

		/// <summary>As Android's: hands its TimePicker to SetView, then sets the time.</summary>
		public TimePickerDialog(Context context, int theme, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
		{
			_callBack = callBack;
			var timePicker = new Widget.TimePicker(context) { Is24HourView = is24HourView };
			SetView(timePicker);
			timePicker.Hour = hourOfDay;
			timePicker.Minute = minute;
		}

		/// <summary>OK reports the picker's hour and minute to the callback.</summary>
		public void OnClick(IDialogInterface dialog, int which)
		{
			if (which == (int)DialogButtonType.Positive && View is Widget.TimePicker picker)
				_callBack?.Invoke(this, new TimeSetEventArgs(picker.Hour, picker.Minute));
		}

		public class TimeSetEventArgs : EventArgs
		{
			public TimeSetEventArgs(int hourOfDay, int minute) => (HourOfDay, Minute) = (hourOfDay, minute);

			public int HourOfDay { get; }
			public int Minute { get; }
		}
	}
}

namespace Android.Text.Format
{
	public static class DateFormat
	{
		/// <summary>
		/// Ignores the context and returns the flag the host set; Android reads the user's time
		/// format setting.
		/// </summary>
		public static bool Is24HourFormat(Context context) => StandInDevice.Uses24HourClock;
	}
}

namespace Android.Views.InputMethods
{
	public enum HideSoftInputFlags { None = 0 }

	public enum ShowFlags { Implicit = 1 }

	/// <summary>The device's keyboard: shown for a view's window, hidden only with that window's token.</summary>
	public class InputMethodManager
	{
		static readonly InputMethodManager Instance = new InputMethodManager();
		IBinder _shownFor;

		public static InputMethodManager FromContext(Context context) => Instance;

		public bool IsKeyboardShown => _shownFor != null;

		public bool ShowSoftInput(View view, ShowFlags flags)
		{
			_shownFor = view.WindowToken;
			return _shownFor != null;
		}

		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
		{
			if (windowToken == null || windowToken != _shownFor)
				return false;
			_shownFor = null;
			return true;
		}
	}
}
