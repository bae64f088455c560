using System;
using System.Windows.Forms;

namespace TagCheckerTool
{
    /// <summary>
    /// Special DataGridView Cell Type which disables the cell
    /// </summary>
    public class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
    {
        public DataGridViewDisableButtonColumn()
        {
            // Every new cell in this column is cloned from this template, so each row gets a
            // DataGridViewDisableButtonCell.
            this.CellTemplate = new DataGridViewDisableButtonCell();
        }
    }
}
