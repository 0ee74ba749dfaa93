using System;
using System.Text.RegularExpressions;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Widget;
using Java.Lang;
using Exception = System.Exception;
using Task = System.Threading.Tasks.Task;

namespace NordeRa.Droid.Renderers.HtmlLabel
{
    public static class StringExtensions
    {
        public static string ReplaceTag(this string html, string oldTagRegex, string newTag)
        {
            // Matches an opening or closing tag by name, keeping attributes: "<ul class=\"a\">"
            // with "ul", "li" gives "<li class=\"a\">". Attribute characters outside the class,
            // such as '/', stop the match.
            return Regex.Replace(html, @"(<\s*\/?\s*)" + oldTagRegex + @"((\s+[\w\-\,\.\(\)\=""\:\;]*)*>)", "$1" + newTag + "$2");
        }

    }

    class UrlDrawable : BitmapDrawable
    {
		public Drawable Drawable { get; set; }

        public override void Draw(Canvas canvas)
        {
            if (canvas != null)
                Drawable?.Draw(canvas);
        }
    }

    class UrlImageParser : Java.Lang.Object, Html.IImageGetter
    {
        private readonly TextView _container;

        public UrlImageParser(TextView container)
        {
            _container = container;
        }

        public Drawable GetDrawable(string source)
        {
            // Html calls this per img source; the placeholder draws nothing until Drawable is set.
            var urlDrawable = new UrlDrawable();
            new ImageGetterAsyncTask(urlDrawable, _container).Execute(source);
            return urlDrawable;
        }
    }
}
