/*
 * Keeps the native TextView's accessibility text in step with Xamarin.Forms Label elements. On
 * attach, the property-changed handler moves from the old element to the new one. On each change,
 * the content description is set to the automation name, or to the label text when no name is set,
 * and the hint is set to the automation help text. The handler is removed again on dispose.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Util;
using AndroidX.Core.Widget;
using NordeRa.Business.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Label), typeof(NordeRa.Droid.Renderers.LabelRenderer))]
namespace NordeRa.Droid.Renderers
{
	public class LabelRenderer : Xamarin.Forms.Platform.Android.LabelRenderer
	{
		public LabelRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Label> e)
		{
			base.OnElementChanged(e);
			
			if (e.OldElement != null)
				e.OldElement.PropertyChanged -= ElementOnPropertyChanged;

			if (Element == null || Control == null)
				return;

			Element.PropertyChanged += ElementOnPropertyChanged;
		}

		private void ElementOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				if (Element == null || Control == null)
					return;

				// Runs on every property change, not only on text or automation changes, and this
				// handler sets nothing before the first change.
				var automationTextValue = AutomationProperties.GetName(Element);
				var elementText = Element.Text;
				var elementHelp = AutomationProperties.GetHelpText(Element);
				if (string.IsNullOrEmpty(automationTextValue))
				{
					Control.ContentDescription = elementText ?? "";
				}
				else
				{
					Control.ContentDescription = automationTextValue ?? "";
				}

				Control.Hint = elementHelp;
			}
			catch (ObjectDisposedException)
			{
				// sometimes disposed occurs
				return;
			}
			catch (Exception)
			{
				return;
			}
		}

		/// <summary>
		/// Unsubscribes before the base dispose so the Forms element no longer calls into a
		/// disposed renderer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					if (Element != null) 
						Element.PropertyChanged -= ElementOnPropertyChanged;
				}
			}
			catch (Exception)
			{
				// Avoid crash if for some reason the dispose crashes.
			}

			base.Dispose(disposing);
		}
	}
}
