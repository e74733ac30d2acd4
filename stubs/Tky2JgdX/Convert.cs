// Stand-in for Tky2JgdX, the library that converts Tokyo-datum coordinates to JGD2000 (Japanese Geodetic
// Datum 2000). Only the members that eMetaEdit2's MainDoc.SaveXml_CoordinateTransform calls.
// Tky2Jgd2kBL changes the datum by the published three-parameter geocentric shift from the Tokyo datum
// (Bessel 1841) to ITRF94 = JGD2000 (GRS80). The official conversion interpolates GSI's correction grid
// TKY2JGD.par (AppX.ParFile), which is not shipped and not read here: the three-parameter shift is about a
// metre off the grid (a few metres in places).
// Xy2bl is the inverse Gauss-Krueger projection of Japan's plane rectangular coordinate system, zones 1 to 19,
// scale factor 0.9999 at the zone's central meridian, by Krueger's series in the third flattening n. It
// changes no datum.
// Inside this namespace "Convert" is this class: write System.Convert for the framework's one.
using System;

namespace Tky2JgdX {
public static class Convert
{
    public enum Ellip
    {
        BESSEL,
        GRS80,
    }

    // Semi-major axis (m) and inverse flattening, in the order of Ellip.
    static readonly double[] _a = { 6377397.155, 6378137.0 };
    static readonly double[] _rf = { 299.152813, 298.257222101 };

    // Tokyo datum to ITRF94 (JGD2000): origin shift of the geocentric frame in metres (GSI).
    const double _dX = -146.414, _dY = 507.337, _dZ = 680.507;

    // Origins of the plane rectangular zones 1 to 19: latitude (deg), longitude (deg, min).
    static readonly int[,] _origin = {
        { 33, 129, 30 }, { 33, 131, 0 }, { 36, 132, 10 }, { 33, 133, 30 }, { 36, 134, 20 },
        { 36, 136, 0 }, { 36, 137, 10 }, { 36, 138, 30 }, { 36, 139, 50 }, { 40, 140, 50 },
        { 44, 140, 15 }, { 44, 142, 15 }, { 44, 144, 15 }, { 26, 142, 0 }, { 26, 127, 30 },
        { 26, 124, 0 }, { 26, 131, 0 }, { 20, 136, 0 }, { 26, 154, 0 } };
    const double _k0 = 0.9999;

    const double _rad = Math.PI / 180.0;

    /// <summary>
    /// Latitude and longitude (decimal degrees) on the Tokyo datum to JGD2000, into b2 and l2. The height is
    /// taken as 0. Every caller passes false for the flag, and nothing else is asked of it.
    /// </summary>
    public static void Tky2Jgd2kBL(double b, double l, bool bFlag, ref double b2, ref double l2)
    {
        double x, y, z;
        ToGeocentric(Ellip.BESSEL, b, l, out x, out y, out z);
        FromGeocentric(Ellip.GRS80, x + _dX, y + _dY, z + _dZ, ref b2, ref l2);
    }

    static void ToGeocentric(Ellip e, double b, double l, out double x, out double y, out double z)
    {
        double a = _a[(int)e], f = 1.0 / _rf[(int)e], e2 = f * (2.0 - f);
        double sb = Math.Sin(b * _rad), cb = Math.Cos(b * _rad);
        double n = a / Math.Sqrt(1.0 - e2 * sb * sb);
        x = n * cb * Math.Cos(l * _rad);
        y = n * cb * Math.Sin(l * _rad);
        z = n * (1.0 - e2) * sb;
    }

    static void FromGeocentric(Ellip e, double x, double y, double z, ref double b, ref double l)
    {
        double a = _a[(int)e], f = 1.0 / _rf[(int)e], e2 = f * (2.0 - f);
        double p = Math.Sqrt(x * x + y * y);
        double phi = Math.Atan2(z, p * (1.0 - e2));
        // Fixed-point iteration on the latitude; near the earth's surface it gains about 6 digits a step.
        for (int i = 0; i < 6; i++)
        {
            double sp = Math.Sin(phi);
            double n = a / Math.Sqrt(1.0 - e2 * sp * sp);
            phi = Math.Atan2(z + e2 * n * sp, p);
        }
        b = phi / _rad;
        l = Math.Atan2(y, x) / _rad;
    }

    /// <summary>
    /// Plane rectangular coordinates (m) of the given zone, 1 to 19, to latitude b and longitude l (decimal
    /// degrees) on the given ellipsoid. x is the east-west coordinate (easting, the surveyors' Y) and y the
    /// north-south one (northing, the surveyors' X), the order in which the callers pass them.
    /// </summary>
    public static void Xy2bl(Ellip ellip, short zone, double x, double y, ref double b, ref double l)
    {
        double a = _a[(int)ellip], f = 1.0 / _rf[(int)ellip];
        double n = f / (2.0 - f), n2 = n * n, n3 = n2 * n, n4 = n3 * n, n5 = n4 * n, n6 = n5 * n;
        double phi0 = _origin[zone - 1, 0] * _rad;
        double lam0 = (_origin[zone - 1, 1] + _origin[zone - 1, 2] / 60.0) * _rad;

        // Scaled radius of the rectifying sphere, and the scaled meridian arc from the equator to the origin.
        double aa = _k0 * a / (1.0 + n);
        double m0 = aa * ((1.0 + n2 / 4.0 + n4 / 64.0) * phi0
            - 1.5 * (n - n3 / 8.0 - n5 / 64.0) * Math.Sin(2.0 * phi0)
            + 15.0 / 16.0 * (n2 - n4 / 4.0) * Math.Sin(4.0 * phi0)
            - 35.0 / 48.0 * (n3 - 5.0 / 16.0 * n5) * Math.Sin(6.0 * phi0)
            + 315.0 / 512.0 * n4 * Math.Sin(8.0 * phi0)
            - 693.0 / 1280.0 * n5 * Math.Sin(10.0 * phi0));

        double[] beta = {
            n / 2.0 - 2.0 / 3.0 * n2 + 37.0 / 96.0 * n3 - n4 / 360.0 - 81.0 / 512.0 * n5,
            n2 / 48.0 + n3 / 15.0 - 437.0 / 1440.0 * n4 + 46.0 / 105.0 * n5,
            17.0 / 480.0 * n3 - 37.0 / 840.0 * n4 - 209.0 / 4480.0 * n5,
            4397.0 / 161280.0 * n4 - 11.0 / 504.0 * n5,
            4583.0 / 161280.0 * n5 };
        double[] delta = {
            2.0 * n - 2.0 / 3.0 * n2 - 2.0 * n3 + 116.0 / 45.0 * n4 + 26.0 / 45.0 * n5 - 2854.0 / 675.0 * n6,
            7.0 / 3.0 * n2 - 8.0 / 5.0 * n3 - 227.0 / 45.0 * n4 + 2704.0 / 315.0 * n5 + 2323.0 / 945.0 * n6,
            56.0 / 15.0 * n3 - 136.0 / 35.0 * n4 - 1262.0 / 105.0 * n5 + 73814.0 / 2835.0 * n6,
            4279.0 / 630.0 * n4 - 332.0 / 35.0 * n5 - 399572.0 / 14175.0 * n6,
            4174.0 / 315.0 * n5 - 144838.0 / 6237.0 * n6,
            601676.0 / 22275.0 * n6 };

        double a0 = 1.0 + n2 / 4.0 + n4 / 64.0;
        double xi = (y + m0) / (aa * a0), eta = x / (aa * a0);
        double xi1 = xi, eta1 = eta;
        for (int j = 1; j <= 5; j++)
        {
            xi1 -= beta[j - 1] * Math.Sin(2.0 * j * xi) * Math.Cosh(2.0 * j * eta);
            eta1 -= beta[j - 1] * Math.Cos(2.0 * j * xi) * Math.Sinh(2.0 * j * eta);
        }
        // Conformal latitude, then the geodetic one.
        double chi = Math.Asin(Math.Sin(xi1) / Math.Cosh(eta1));
        double phi = chi;
        for (int j = 1; j <= 6; j++)
            phi += delta[j - 1] * Math.Sin(2.0 * j * chi);

        b = phi / _rad;
        l = (lam0 + Math.Atan2(Math.Sinh(eta1), Math.Cos(xi1))) / _rad;
    }
}
}
