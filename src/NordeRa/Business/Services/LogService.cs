using System;
using Xamarin.Forms;

[assembly: Dependency(typeof(NordeRa.Business.Services.LogService))]
namespace NordeRa.Business.Services
{
    public class LogService
    {
        /// <summary>
        /// Writes the error, after the message when one is given, to standard error.
        /// </summary>
        public void LogError(Exception exception, string message = null)
        {
            Console.Error.WriteLine($"ERROR {(message == null ? "" : message + ": ")}{exception.GetType().Name}: {exception.Message}");
        }
    }
}
