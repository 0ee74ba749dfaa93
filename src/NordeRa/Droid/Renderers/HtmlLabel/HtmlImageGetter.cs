/*
 * Lets HTML shown in an Android TextView load its images from URLs. The image getter returns an
 * empty placeholder at once and starts a background download for it. A separate string helper
 * renames HTML tags that match a regex.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Widget;
using Java.Lang;
using NordeRa.Business.Services;
using Exception = System.Exception;
using Task = System.Threading.Tasks.Task;

namespace NordeRa.Droid.Renderers.HtmlLabel
{
    public static class StringExtensions
    {
        public static string ReplaceTag(this string html, string oldTagRegex, string newTag)
        {
            // Keeps the bracket, the optional slash and any attributes, and swaps only the name;
            // for example, ReplaceTag("b", "strong") turns "<b class=x>" into "<strong class=x>"
            // and "</b>" into "</strong>". The name is inserted into the pattern unescaped, so
            // alternatives must be grouped, as in "(b|i)". A tag whose attributes use characters
            // outside the allowed set, such as '/' or '#', is left unchanged.
            return Regex.Replace(html, @"(<\s*\/?\s*)" + oldTagRegex + @"((\s+[\w\-\,\.\(\)\=""\:\;]*)*>)", "$1" + newTag + "$2");
        }

    }

    class UrlDrawable : BitmapDrawable
    {
		public Drawable Drawable { get; set; }

        public override void Draw(Canvas canvas)
        {
            // Drawable stays null until a download succeeds, so the placeholder draws nothing
            // until then.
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
            var urlDrawable = new UrlDrawable();
            // Each image gets its own task, and the placeholder is returned with empty bounds
            // before the download completes.
            new ImageGetterAsyncTask(urlDrawable, _container).Execute(source);
            return urlDrawable;
        }
    }

    /// <summary>
    /// Downloads an image in the background, then fills the placeholder with it and sets the
    /// container's text again so it lays out with the picture's size. A failed download leaves the
    /// placeholder empty.
    /// </summary>
    class ImageGetterAsyncTask : AsyncTask<string, Java.Lang.Void, Drawable>
    {
        private readonly UrlDrawable _urlDrawable;
        private readonly TextView _container;

        public ImageGetterAsyncTask(UrlDrawable urlDrawable, TextView container)
        {
            _urlDrawable = urlDrawable;
            _container = container;
        }

        protected override Drawable RunInBackground(params string[] @params)
        {
            var source = @params[0];
            try
            {
                using (var client = new HttpClient())
                {
                    // Blocks the background thread until the download finishes; any network or
                    // HTTP error goes to the catch block and yields null.
                    var bytes = client.GetByteArrayAsync(source).Result;
                    var bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                    // DecodeByteArray returns null for bytes it cannot decode, which is handled
                    // the same way as a failed download.
                    return bitmap == null ? null : new BitmapDrawable(_container.Resources, bitmap);
                }
            }
            catch (Exception ex)
            {
                Locator.Instance.Get<LogService>(true).LogError(ex, $"ImageGetterAsyncTask - {source}");
                return null;
            }
        }

        protected override void OnPostExecute(Drawable result)
        {
            if (result == null)
                return;

            // The image and the placeholder get the same bounds; for example, a 120x40 intrinsic
            // size gives bounds (0, 0, 120, 40) for both.
            result.SetBounds(0, 0, result.IntrinsicWidth, result.IntrinsicHeight);
            _urlDrawable.SetBounds(0, 0, result.IntrinsicWidth, result.IntrinsicHeight);
            _urlDrawable.Drawable = result;
            _container.Text = _container.Text;
        }
    }
}
