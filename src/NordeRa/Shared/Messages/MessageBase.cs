using Xamarin.Forms;

namespace NordeRa.Shared.Messages
{
    /// <summary>
    /// Messages go through MessagingCenter under the message type's name.
    /// </summary>
    public class MessageBase<T> where T : class
    {
        public static void Send(T message)
        {
            MessagingCenter.Send(message, typeof(T).Name);
        }
    }
}
