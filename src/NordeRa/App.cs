/*
 * Makes the app's first page a transition navigation page around an empty content page.
 */
using NordeRa.Shared.Controls;
using Xamarin.Forms;

namespace NordeRa
{
    public class App : Application
    {
        public App()
        {
            MainPage = new TransitionNavigationPage(new ContentPage());
        }
    }
}
