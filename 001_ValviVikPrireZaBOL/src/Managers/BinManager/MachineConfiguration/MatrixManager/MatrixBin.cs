/*
 * Holds one bin of a drawer matrix, built from a STATION record's bin string and turned back into
 * that text by ToString. The constructor takes drawer, column and row from
 * MatrixConfiguration.ParseMatrixBin, then sets jumbo, width and empty-drawer state from the same
 * string.
 */
#region

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

#endregion

namespace ValviVik.PrireZa.BOL.Managers.BinManager.MachineConfiguration.MatrixManager
{
    [System.Serializable]
    public class MatrixBin : TransactionableObject<MatrixBin>
    {
        public int DrawerNumber { get; set; }

        public int Column { get; set; }

        public int Row { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public string Item { get; set; }

        public bool JumboBin { get; set; }

        public bool EmptyDrawerBin { get; set; }

        public string EmptyDrawerBinName { get; set; }

        public int SizeType { get; set; }

        public string PrimaryBin { get; set; }

        public bool Primary
        {
            get
            {
                // A bin is primary when it holds an item and names no other primary bin.
                return !string.IsNullOrEmpty(Item) && string.IsNullOrEmpty(PrimaryBin);
            }
        }

        public MatrixBin(STATION cribbin)
        {
            int drawer, col, row = 0;

            MatrixConfiguration.ParseMatrixBin(cribbin.Bin, out drawer, out col, out row);

            DrawerNumber = drawer;
            Column = col;
            Row = row;

            // A row above 100 marks a jumbo bin: a parsed row of 102 becomes row 2, and ToString
            // adds the 100 back.
            if (Row > 100)
            {
                Row -= 100;
                JumboBin = true;
            }

            string[] splitBin = cribbin.Bin.Split('-');
            Width = 1;

            int val = 0;
            // A fourth dash-separated part sets the width only for a real position, so "3-05-02-2"
            // gives Width 2; a non-numeric part leaves it at 1.
            if (splitBin.Length > 3 && Row > 0 && Column > 0)
            {
                if (int.TryParse(splitBin[3], out val))
                {
                    Width = val;
                }
            }

            Height = 1;

            // A zero row or column marks a drawer placeholder, and its raw bin text is kept for
            // ToString.
            if (Row == 0 || Column == 0)
            {
                EmptyDrawerBin = true;
                EmptyDrawerBinName = cribbin.Bin;
            }

            Item = cribbin.Item;
            PrimaryBin = STATION.BinOf(cribbin.PrimaryCribBin);
        }

        public MatrixBin()
        {
        }

        /// <summary>
        /// Drawer, column and row stay set, and Primary becomes false.
        /// </summary>
        public void PurgeBin()
        {
            PrimaryBin = null;
            Item = null;
        }

        public override string ToString()
        {
            if (EmptyDrawerBin)
            {
                return EmptyDrawerBinName;
            }

            if (JumboBin)
            {
                return string.Format("{0}-{1:00}-{2:00}", DrawerNumber, Column, Row + 100);
            }

            if (Width > 1)
            {
                return string.Format("{0}-{1:00}-{2:00}-{3}", DrawerNumber, Column, Row, Width);
            }

            return string.Format("{0}-{1:00}-{2:00}", DrawerNumber, Column, Row);
        }
    }
}
