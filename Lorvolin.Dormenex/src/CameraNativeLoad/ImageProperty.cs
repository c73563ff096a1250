namespace Lorvolin.Dormenex.CameraNativeLoad
{
    /// <summary>
    /// The image properties of a camera. The values are the native property numbers.
    /// </summary>
    public enum ImageProperty
    {
        Brightness = 0,
        Hue = 1,
        Contrast = 2,
        Sharpness = 3,
        Saturation = 4,
        Gain = 5,
        Gamma = 6
    }
}
