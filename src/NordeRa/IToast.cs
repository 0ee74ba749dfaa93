/*
 * Lets shared code show a message as a platform toast.
 */
namespace NordeRa
{
    public interface IToast
    {
        void Show(string message);
    }
}
