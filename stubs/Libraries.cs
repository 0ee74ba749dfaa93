// Stand-ins for the Android libraries the app uses: AndroidX (TextViewCompat, fragment transactions),
// Plugin.CurrentActivity and the Android half of Xamarin.Essentials (Platform.Init, CurrentActivity).
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;

namespace AndroidX.Core.Widget
{
	public static class TextViewCompat
	{
		public static void SetAutoSizeTextTypeUniformWithConfiguration(TextView textView, int autoSizeMinTextSize, int autoSizeMaxTextSize, int autoSizeStepGranularity, int unit) =>
			textView.SetAutoSizeTextTypeUniformWithConfiguration(autoSizeMinTextSize, autoSizeMaxTextSize, autoSizeStepGranularity, unit);
	}
}

namespace AndroidX.Fragment.App
{
	public class FragmentManager
	{
		public List<FragmentTransaction> Committed { get; } = new List<FragmentTransaction>();

		public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
	}

	/// <summary>Keeps the custom animations it was given (enter, exit, pop enter, pop exit); none until set.</summary>
	public class FragmentTransaction
	{
		readonly FragmentManager _manager;

		internal FragmentTransaction(FragmentManager manager) => _manager = manager;

		public int[] CustomAnimations { get; private set; } = new int[0];

		public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit)
		{
			CustomAnimations = new[] { enter, exit, popEnter, popExit };
			return this;
		}

		public int Commit()
		{
			_manager.Committed.Add(this);
			return _manager.Committed.Count - 1;
		}
	}
}

namespace Plugin.CurrentActivity
{
	public class CrossCurrentActivity
	{
		public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();

		public Activity Activity { get; set; }

		public void Init(Activity activity, Bundle bundle) => Activity = activity;
	}
}

namespace Xamarin.Essentials
{
	public static class Platform
	{
		static Activity _activity;

		public static void Init(Activity activity, Bundle bundle) => _activity = activity;

		/// <summary>The activity the app shows; none once it is destroyed.</summary>
		public static Activity CurrentActivity => _activity?.IsDestroyed == false ? _activity : null;
	}
}
