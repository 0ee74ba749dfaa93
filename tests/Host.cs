/*
 * Launches the app's main activity, renders Forms elements through the renderers its start-up
 * registered, and captures standard error around an action. Start must come first because Render
 * uses MainActivity.Instance. Parallel test runs are off because the tests share this static
 * state.
 */
using System;
using System.IO;
using Android;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace NordeRa.Droid.Tests
{
	/// <summary>The Android host's part: launch the app, render through the registrations, read the log.</summary>
	static class Host
	{
		public static MainActivity Start() => StandInDevice.Launch<MainActivity>();

		public static IVisualElementRenderer Render(VisualElement element) => Platform.CreateRendererWithContext(element, MainActivity.Instance);

		public static T Control<T>(VisualElement element) where T : Android.Views.View => (T)((ViewGroup)Render(element).View).GetChildAt(0);

		public static string StandardError(Action action)
		{
			var error = new StringWriter();
			Console.SetError(error);
			action();
			Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
			return error.ToString();
		}
	}
}
