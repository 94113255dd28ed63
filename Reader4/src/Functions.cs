/*
 * Enumerates SI prefixes, each valued at its power-of-ten exponent, plus measurement units.
 */
using System.Management;
using System.Windows.Forms;


internal enum EnumPrefix
{
    T = 12,
    G = 9,
    M = 6,
    k = 3,
    d = -1,
    /// <summary>
    /// Zero exponent means no scaling.
    /// </summary>
    NaN = 0,
    m = -3,
    n = -9,
    μ = -6,
    p = -12
};

internal enum EnumUnit
{
    A,
    V,
    m,
    s,
    Ω,
    W,
    VA,
    Hz,
    var,
    NaN
}
