using Xamarin.Forms;

namespace NordeRa
{
    /// <summary>
    /// Resolves services registered with [assembly: Dependency]; global gives the shared instance.
    /// </summary>
    public class Locator
    {
        public static Locator Instance { get; } = new Locator();

        public T Get<T>(bool global) where T : class
        {
            return DependencyService.Get<T>(global ? DependencyFetchTarget.GlobalInstance : DependencyFetchTarget.NewInstance);
        }
    }
}
