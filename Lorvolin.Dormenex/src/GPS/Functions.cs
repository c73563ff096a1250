/*
 * Declares plain data structs for a position and for one satellite's readings, and int-backed
 * enums for fix status and fix quality.
 */
namespace Lorvolin.Dormenex.GPS
{
public struct GPSCoordinates 
{
    public double Latitude;
    public double Longitude;
    public double Altitude;
}

public struct GpsGlonassSatellite 
{
    public int PRN; 
    public int Elevation; 
    public int Azimuth; 
    public int SNR; 
    public int used; 
}

public enum FixStatus : int 
    {     
    GPSFixStatus_NotFixed = 0, 
    GPSFixStatus_Fixed = 1 
};

public enum FixQuality : int 
{
    /// <summary>
    /// NotFixed is 0, so a default-initialised FixQuality reads as not fixed.
    /// </summary>
    GPSFixQuality_NotFixed = 0,
    GPSFixQuality_Gps = 1,
    GPSFixQuality_Dgps = 2,
    GPSFixQuality_Unknown = 3
}
}
