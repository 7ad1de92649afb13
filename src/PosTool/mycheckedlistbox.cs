/*
 * Draws a CheckedListBox where the item at a public index is painted in blue text on light green,
 * and every other item keeps its own text colour on the window background.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace serial
{
    class myCheckedListBox : CheckedListBox
    {
        public myCheckedListBox() { }

        /// <summary>
        /// At -1 no item matches, so nothing is highlighted; setting this field alone does not
        /// repaint the control.
        /// </summary>
        public int highlightIndex = -1;

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Substitutes colours in new event args, so the base drawing uses them; other items
            // get SystemColors.Window, not e.BackColor.
            DrawItemEventArgs highlighted = new DrawItemEventArgs(e.Graphics
            , e.Font
            , e.Bounds
            , e.Index
            , e.State
            , highlightIndex == e.Index? Color.Blue : e.ForeColor
            , highlightIndex == e.Index? Color.LightGreen : SystemColors.Window);

            base.OnDrawItem(highlighted);
        }


    }
}
