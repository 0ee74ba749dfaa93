/*
 * Restyles Xamarin.Forms RadioButton elements whose content is a Label. The content is replaced by
 * the label's plain text, and the native button tint switches between medium aquamarine when
 * checked and dark gray when unchecked. Any exception during this setup is logged instead of
 * propagating.
 */
using System;
using System.Drawing;
using Android.Content;
using Android.Content.Res;
using NordeRa.Business.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Xamarin.Forms.RadioButton), typeof(NordeRa.Droid.Renderers.CustomRadioButtonRenderer))]
namespace NordeRa.Droid.Renderers
{
    public class CustomRadioButtonRenderer : RadioButtonRenderer
    {
        public CustomRadioButtonRenderer(Context context) : base(context)
        {
        }

	    protected override void OnElementChanged(ElementChangedEventArgs<RadioButton> e)
	    {
		    try
		    {
			    base.OnElementChanged(e);

                if (e.NewElement.Content is Label)
                {
                    var oldUiLabelText = ((Label)e.NewElement.Content).Text;
                    // Only the string survives, so the Label's own font, color and other settings
                    // are dropped.
                    e.NewElement.Content = oldUiLabelText;

                    // Android picks the first matching state set, so checked comes first and the
                    // negated attribute covers unchecked; colors pair with states by index.
                    int[][] states = new int[][] {
                        new int[] { Android.Resource.Attribute.StateChecked },
                        new int[] { -Android.Resource.Attribute.StateChecked }
                    };
                    int[] colors = new int[] {
                        System.Drawing.Color.MediumAquamarine.ToArgb(),
                        System.Drawing.Color.DarkGray.ToArgb()
                    };

                    if (Control != null)
                    {
                        Control.ButtonTintList = new ColorStateList(states, colors);
                    }
                }
            }
            catch(Exception ex)
		    {
                var logService = Locator.Instance.Get<LogService>(true);
                logService.LogError(ex, $"CustomRadioButtonRendererOnElementChanged - {ex.Message}");
            }
	    }
    }
}
