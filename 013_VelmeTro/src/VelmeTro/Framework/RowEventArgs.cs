/*
 * Two event-argument types whose read-only properties are set once in their constructors. One
 * carries a row index with a length, the other a UnitStrings value.
 */
namespace VelmeTro.Framework
{
    public class RowEventArgs : System.EventArgs
    {
        public RowEventArgs(int row, double length)
        {
            Row = row;
            Length = length;
        }

        public int Row { get; private set; }
        public double Length { get; private set; }
    }

    public class UnitEventArgs : System.EventArgs
    {
        public UnitStrings Unit { get; private set; }

        public UnitEventArgs(UnitStrings unit)
        {
            Unit = unit;
        }
    }
}
