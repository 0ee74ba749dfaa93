/*
 * Device actions that shared code asks of each platform: keyboard, exit, settings, store pages,
 * reviews and an iOS version check.
 */
namespace NordeRa
{
    public interface IDeviceInfo
    {
        void DismissKeyboard();
        void CloseApplication();
        void OpenLocationSettings();
        void OpenStoreListing(string appId);
        void OpenStoreReviewPage(string appId);
        void RequestReview();
        bool IsIOSDeviceVersionLowerThan14();
    }
}
