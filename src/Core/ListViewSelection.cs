/*
 * Pairs a section index with a position inside that section.
 */
namespace Lanvoza.Core
{
    public struct ListViewSelection
    {
        public int Section;
        public int Position;
    };
}
