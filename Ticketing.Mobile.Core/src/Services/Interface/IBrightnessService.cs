namespace Ticketing.Mobile.Core.Services.Interface
{
    /// <summary>
    /// The screen's brightness, from 0 to 1; the phone's platform project implements it.
    /// </summary>
    public interface IBrightnessService
    {
        float GetBrightness();
        void SetBrightness(float brightness);
    }
}
