namespace NordeRa.Droid
{
    public partial class Resource
    {
        public partial class Drawable
        {
            
            // aapt resource value: 0x7F080080
            public const int picker_icon = 2131230848;
        }
        public partial class Style
        {
            
            // aapt resource value: 0x7F110000
            public const int DialogTheme = 2131820544;
        }
        public partial class Styleable
        {
            Styleable()
            {
            }
        }
        public class Xml
        {
            
            // aapt resource value: 0x7F120000
            public const int image_share_filepaths = 2131886080;
            
            // aapt resource value: 0x7F120001
            public const int provider_paths = 2131886081;
            
            // aapt resource value: 0x7F120002
            public const int standalone_badge = 2131886082;
            
            // aapt resource value: 0x7F120003
            public const int standalone_badge_gravity_bottom_end = 2131886083;
            
            // aapt resource value: 0x7F120004
            public const int standalone_badge_gravity_bottom_start = 2131886084;
            
            // aapt resource value: 0x7F120005
            public const int standalone_badge_gravity_top_start = 2131886085;
            
            // aapt resource value: 0x7F120006
            public const int standalone_badge_offset = 2131886086;
            
            // aapt resource value: 0x7F120007
            public const int xamarin_essentials_fileprovider_file_paths = 2131886087;
            
            static Xml()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml()
            {
            }
        }
    }
}
