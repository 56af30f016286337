/*
 * One call that returns the audio input currently selected for use.
 */
using Translation.Models;

namespace Translation.Services
{
    public interface IAudioDeviceService
    {
        AudioDevice GetSelectedDevice();
    }
}
