/*
 * Renders each custom control through the app's registered renderers and checks the native Android
 * view that results. It covers label accessibility and auto-size, the picker's icon background,
 * the radio button's text and tint, and the frames' shadow and dashed border.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using NordeRa.Shared.Controls;
using Xamarin.Forms;
using Xunit;

namespace NordeRa.Droid.Tests
{
	public class RendererTests
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so every test launches the app afresh.
		/// </summary>
		public RendererTests() => Host.Start();

		[Fact]
		public void LabelDescriptionIsTheAutomationNameElseTheTextAndTheHintIsTheHelpText()
		{
			var label = new Xamarin.Forms.Label { Text = "Total" };
			var view = Host.Control<TextView>(label);

			// Until an automation name is set, the description is expected to follow the current
			// text, not the text at render time.
			label.Text = "Total: 42 EUR";
			Assert.Equal("Total: 42 EUR", view.ContentDescription);
			AutomationProperties.SetName(label, "Total amount");
			AutomationProperties.SetHelpText(label, "Amount due");
			Assert.Equal(("Total amount", "Amount due"), (view.ContentDescription, view.Hint));
		}

		[Fact]
		public void AutoSizeableLabelSizesUniformlyInSpWithAGranularityOfAtLeastOne()
		{
			var view = Host.Control<TextView>(new AutoSizeableLabel { AutoSizeMinTextSize = 12, AutoSizeMaxTextSize = 40, AutoSizeStepGranularity = 2.7 });

			// The expected sizes are the element's values doubled. A step of 2.7 expects 4 and a
			// step of 0.5 expects 2, which fits a step truncated to an integer, kept at least 1,
			// then doubled.
			Assert.Equal((AutoSizeTextType.Uniform, 24, 80, 4), (view.AutoSizeTextType, view.AutoSizeMinTextSize, view.AutoSizeMaxTextSize, view.AutoSizeStepGranularity));
			Assert.Equal(2, Host.Control<TextView>(new AutoSizeableLabel { AutoSizeStepGranularity = 0.5 }).AutoSizeStepGranularity);
		}

		[Fact]
		public void BorderlessPickerShowsItsIconOrClearsTheUnderline()
		{
			var picker = Host.Control<EditText>(new BorderlessPicker { Image = "picker_icon" });
			// The icon is expected as layer 1 of a layered background, 30 by 30 at the right, with
			// 100 of right padding beside it.
			var icon = Assert.IsType<BitmapDrawable>(Assert.IsType<LayerDrawable>(picker.Background).GetDrawable(1));

			Assert.Equal((30, 30, GravityFlags.Right), (icon.Bitmap.Width, icon.Bitmap.Height, icon.Gravity));
			Assert.Equal((5, 0, 100, 0), (picker.PaddingLeft, picker.PaddingTop, picker.PaddingRight, picker.PaddingBottom));
			Assert.Null(Host.Control<EditText>(new BorderlessPicker()).Background);
			Assert.Throws<System.IO.FileNotFoundException>(() => Host.Render(new BorderlessPicker { Image = "arrow_down.png" }));
		}

		[Fact]
		public void RadioButtonTakesTheLabelTextAndTintsByCheckedState()
		{
			// The content is a Label, not a string, so the base renderer would set null text; the
			// expected text comes from the label.
			var view = Host.Control<Android.Widget.RadioButton>(new Xamarin.Forms.RadioButton { Content = new Xamarin.Forms.Label { Text = "Pay monthly" } });

			Assert.Equal("Pay monthly", view.Text);
			Assert.Equal(System.Drawing.Color.MediumAquamarine.ToArgb(), view.ButtonTintList.GetColorForState(new[] { Android.Resource.Attribute.StateChecked }, 0));
			Assert.Equal(System.Drawing.Color.DarkGray.ToArgb(), view.ButtonTintList.GetColorForState(new int[0], 0));
		}

		[Fact]
		public void RadioButtonDetachIsLoggedNotThrown()
		{
			var renderer = Host.Render(new Xamarin.Forms.RadioButton { Content = "Pay yearly" });

			// Detaching calls OnElementChanged with no new element, and the failure there is
			// expected on standard error rather than thrown.
			Assert.Contains("CustomRadioButtonRendererOnElementChanged", Host.StandardError(() => renderer.SetElement(null)));
		}

		[Fact]
		public void CustomShadowFrameRaisesOnlyFramesWithShadow()
		{
			var shadow = Host.Render(new CustomShadowFrame { HasShadow = true }).View;
			var flat = Host.Render(new CustomShadowFrame { HasShadow = false }).View;

			Assert.Equal((20f, 20f, 0f, 0f), (shadow.Elevation, shadow.Z, flat.Elevation, flat.Z));
		}

		[Fact]
		public void DashedBorderFrameDrawsATransparentRoundedDashedBorder()
		{
			var background = Assert.IsType<GradientDrawable>(Host.Render(new DashedBorderFrame { CornerRadius = 8, BorderColor = Color.Red }).View.Background);

			Assert.Equal(new float[] { 8, 8, 8, 8, 8, 8, 8, 8 }, background.GetCornerRadii());
			// A fill of 0 is transparent. The stroke is expected 5 wide in red, dashed 20 on and
			// 20 off, with the corner radius repeated for x and y of all four corners.
			Assert.Equal((0, 5, unchecked((int)0xFFFF0000), 20f, 20f), (background.FillColor, background.StrokeWidth, background.StrokeColor.ToArgb(), background.StrokeDashWidth, background.StrokeDashGap));
		}
	}
}
