/*
 * Holds one row of the receive-test table as 21 string cells. Button_Click_1 in MainWindow adds an
 * empty instance as a new row, and SaveData joins Col1 to Col21 with ", " into one line per row.
 */
namespace Serial.ListViewTest
{
    /// <summary>
    /// One row of listView1. RefreshListView fills Col1 to Col21.
    /// </summary>
    public class ListViewData
    {
        /// <summary>
        /// A cell that was never set stays null, and String.Join in SaveData writes it as an empty
        /// field between two commas.
        /// </summary>
        public string Col1 { get; set; }
        public string Col2 { get; set; }
        public string Col3 { get; set; }
        public string Col4 { get; set; }
        public string Col5 { get; set; }
        public string Col6 { get; set; }
        public string Col7 { get; set; }
        public string Col8 { get; set; }
        public string Col9 { get; set; }
        public string Col10 { get; set; }
        public string Col11 { get; set; }
        public string Col12 { get; set; }
        public string Col13 { get; set; }
        public string Col14 { get; set; }
        public string Col15 { get; set; }
        public string Col16 { get; set; }
        public string Col17 { get; set; }
        public string Col18 { get; set; }
        public string Col19 { get; set; }
        public string Col20 { get; set; }
        public string Col21 { get; set; }
    }
}
