/*
 * The shared volume level for the white-noise voice, as a mutable static float.
 */
namespace Assets.Scripts.Constants
{
    class SoundConstants
    {
        public static float WhiteNoiseVoice = 0.03f;
    }
}
