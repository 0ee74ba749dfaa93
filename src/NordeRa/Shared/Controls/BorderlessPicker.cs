using Xamarin.Forms;

namespace NordeRa.Shared.Controls
{
    /// <summary>
    /// A picker without the platform underline; Image, when set, shows an icon at its right.
    /// </summary>
    public class BorderlessPicker : Picker
    {
        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create(nameof(Image), typeof(string), typeof(BorderlessPicker));

        public string Image
        {
            get => (string)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }
    }
}
