/*
 * Declares a two-member enum, wynikiZMienrika and klient, in the ReaderPlus namespace.
 */
namespace ReaderPlus
{
    public enum DataTypeEvenArgDaneZMiernika
    {
        wynikiZMienrika,
        klient
    }
}
