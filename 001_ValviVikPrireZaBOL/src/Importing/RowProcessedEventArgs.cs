using System;

namespace ValviVik.PrireZa.BOL.Importing
{
    /// <summary>The row an import has just processed (RowProcessedEventHandler).</summary>
    [Serializable]
    public class RowProcessedEventArgs : EventArgs
    {
        private readonly int _row;

        public RowProcessedEventArgs(int row)
        {
            _row = row;
        }

        public int Row
        {
            get { return _row; }
        }
    }
}
