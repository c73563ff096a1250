using Windows.Media.MediaProperties;

namespace SolteRix.Common
{
    /// <summary>
    /// Provides video encoding properties extensions.
    /// </summary>
    public static class VideoEncodingPropertiesExtension
    {
        #region Method
        /// <summary>
        /// Gets a FPS value.
        /// </summary>   
        /// <returns>A FPS value.</returns>
        public static double GetFpsValue(this VideoEncodingProperties prop)
        {
            // Cast before dividing so 30000/1001 gives 29.97 rather than 29; a zero denominator
            // yields infinity or NaN.
            return (double)prop.FrameRate.Numerator / prop.FrameRate.Denominator;
        }

        /// <summary>
        /// Gets a friendly name of video encoding properties.
        /// </summary>       
        /// <returns>A friendly name of video encoding properties.</returns>
        public static string GetFriendlyName(this VideoEncodingProperties prop)
        {
            // Produces text like "1920x1080 30fps NV12", where the fps is the unrounded double
            // from GetFpsValue.
            return $"{prop.Width}x{prop.Height} {prop.GetFpsValue()}fps {prop.Subtype}";
        }

        /// <summary>
        /// Determines whether two video encoding properties are the same.
        /// </summary>       
        /// <param name="prop1">The first video encoding properties to compare.</param>
        /// <param name="prop2">The second video encoding properties to compare.</param>
        /// <returns>It returns true if two video encoding properties are the same; otherwise it returns false.</returns>
        public static bool IsSameValue(this VideoEncodingProperties prop1, VideoEncodingProperties prop2)
        {
            // Frame rates are compared as raw numerator and denominator, so 60/2 and 30/1 count as
            // different even though they give the same fps.
            return prop1.FrameRate.Denominator == prop2.FrameRate.Denominator &&
                   prop1.FrameRate.Numerator == prop2.FrameRate.Numerator &&
                   prop1.Width == prop2.Width &&
                   prop1.Height == prop2.Height &&
                   prop1.Type == prop2.Type &&
                   prop1.Subtype == prop2.Subtype;
        }
        #endregion
    }
}
