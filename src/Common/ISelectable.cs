/*
 * Marks an item whose selection state can be read and set.
 */
namespace PDFCombiner.Common
{
    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }
}
