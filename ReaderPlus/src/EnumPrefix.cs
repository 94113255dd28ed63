/// <summary>
/// Maps SI prefix symbols to their power-of-ten exponents, so k = 3 means ×10^3.
/// </summary>
enum EnumPrefix
{
    T = 12,
    G = 9,
    M = 6,
    k = 3,
    d = -1,
    NaN = 0,
    m = -3,
    n = -9,
    μ = -6,
    p = -12

}
