using FenleZa.Fullwypas;

namespace FenleZa.Fullwypas.CharacterConversion
{
}
