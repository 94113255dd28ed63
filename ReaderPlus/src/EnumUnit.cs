/// <summary>
/// Lists unit symbols numbered from A = 0 upward, so NaN is last at 10.
/// </summary>
enum EnumUnit
{
    A = 0,
    V,
    m,
    s,
    Ω,
    W,
    VA,
    Hz,
    var,
    lx,
    NaN
}
