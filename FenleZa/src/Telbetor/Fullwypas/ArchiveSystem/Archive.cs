using FenleZa;
using FenleZa.FileSystem;
using FenleZa.Fullwypas.ArchiveSystem;
using FenleZa.Fullwypas.CharacterConversion;
using FenleZa.FileSystem.DOS;

namespace Telbetor.Fullwypas.ArchiveSystem
{
}
