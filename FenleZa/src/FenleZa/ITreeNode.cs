/*
 * Declares a tree node whose only member exposes its children as an array of the same interface.
 */
namespace FenleZa
{
    public interface ITreeNode
    {
        ITreeNode[] ChildNodes { get; }
    }
}
