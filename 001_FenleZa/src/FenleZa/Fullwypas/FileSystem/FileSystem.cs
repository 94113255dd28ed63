namespace FenleZa.Fullwypas.FileSystem
{
}
