/*
 * Sets and reports per-rate power values for the 2.4G and 5G panels of the window, with each rate
 * row tied to a text box, a checkbox and a fixed index into the PowerControl_2G or PowerControl_5G
 * arrays. For 2.4G, indices 0–7 are the N rows MCS7 down to MCS0, 8–15 are the G rows 54 down to 6
 * Mbps, and 16–19 are the B rows 11, 5.5, 2 and 1 Mbps. A value reaches the device side along one
 * path: CheckValue on the box, double.Parse, a Cal call with the row index, then a Print call with
 * the string Cal returned and the same index. That path runs either in a batch, for the checked
 * rows of the mode chosen by the N/G/B toggles through the shared TG_NGB_Toggle field, or one row
 * at a time when Return is pressed in a box, provided that row's DefaultValue is nonzero. Save
 * buttons write each mode's DefaultValue, SettingValue and settingdB rows to a timestamped text
 * file. Load buttons read such a file back into the boxes and tick them without sending anything.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using System.IO.Ports;
using System.ComponentModel;
using System.Resources;


using Microsoft.Win32;

using System.Windows.Threading;

using System.Net.Sockets;






using System.Drawing.Imaging;

using System.Configuration;

using Microsoft.Win32.SafeHandles;


namespace Serial
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region DUT_Control_TabControl
        

        /// <summary>
        /// Sends every checked row of the active 2.4G mode in one pass, in index order 0 to 19.
        /// Because &amp;&amp; short-circuits, CheckValue runs only for rows that are checked and
        /// belong to the mode held in TG_NGB_Toggle, so boxes in the other two modes never raise a
        /// message. For example, with TG_NGB_Toggle at 1 and only the 54 and 6 Mbps boxes checked,
        /// only indices 8 and 15 are calculated and printed.
        /// </summary>
        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            // TG_NGB_Toggle 0 selects the eight N rows. The index runs opposite to the MCS number,
            // so MCS7 is index 0 and MCS0 is index 7, the same order the N save and load use.
            if (TG_MCS7_CheckBox.IsChecked == true && TG_NGB_Toggle == 0 && CheckValue(TG_MCS7_V))
            {
                // CheckValue has already refused empty or non-numeric text with a message, so a bad
                // box skips only its own row and the rows after it are still sent.
                double value = double.Parse(TG_MCS7_V.Text.Trim());
                // The same index must go to TG_PowerControl_Cal and TG_PowerControl_Print. If the
                // two differed, a value computed for one rate would be reported against another.
                string set = TG_PowerControl_Cal(value, 0);


                TG_PowerControl_Print(set, 0);
            }

            if (TG_MCS6_CheckBox.IsChecked == true && TG_NGB_Toggle == 0 && CheckValue(TG_MCS6_V))
            {
                double value = double.Parse(TG_MCS6_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 1);

                TG_PowerControl_Print(set, 1);
            }

            if (TG_MCS5_CheckBox.IsChecked == true && TG_NGB_Toggle == 0 && CheckValue(TG_MCS5_V))
            {
                double value = double.Parse(TG_MCS5_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 2);


                TG_PowerControl_Print(set, 2);
            }

            if (TG_MCS4_CheckBox.IsChecked == true && TG_NGB_Toggle == 0 && CheckValue(TG_MCS4_V))
            {
                double value = double.Parse(TG_MCS4_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 3);

                TG_PowerControl_Print(set, 3);
            }

            if (TG_MCS3_CheckBox.IsChecked == true && TG_NGB_Toggle == 0 && CheckValue(TG_MCS3_V))
            {
                double value = double.Parse(TG_MCS3_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 4);

                TG_PowerControl_Print(set, 4);
            }

            if (TG_MCS2_CheckBox.IsChecked == true && TG_NGB_Toggle == 0 && CheckValue(TG_MCS2_V))
            {
                double value = double.Parse(TG_MCS2_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 5);


                TG_PowerControl_Print(set, 5);
            }

            if (TG_MCS1_CheckBox.IsChecked == true && TG_NGB_Toggle == 0 && CheckValue(TG_MCS1_V))
            {
                double value = double.Parse(TG_MCS1_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 6);


                TG_PowerControl_Print(set, 6);
            }
            // This is the last N row, index 7. Rows after it are gated on other mode values, so in
            // mode 0 the method does nothing more once this row is handled.
            if (TG_MCS0_CheckBox.IsChecked == true && TG_NGB_Toggle == 0 && CheckValue(TG_MCS0_V))
            {
                // double.Parse follows the current culture, so the decimal separator it accepts
                // depends on the machine's regional settings.
                double value = double.Parse(TG_MCS0_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 7);


                TG_PowerControl_Print(set, 7);
            }



            // TG_NGB_Toggle 1 selects the eight G rows, 54 Mbps down to 6 Mbps, at indices 8 to
            // 15. This follows the same offset of 8 that the G save and load use.
            if (TG_54Mbps_CheckBox.IsChecked == true && TG_NGB_Toggle == 1 && CheckValue(TG_54Mbps_V))
            {
                double value = double.Parse(TG_54Mbps_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 8);


                TG_PowerControl_Print(set, 8);
            }

            if (TG_48Mbps_CheckBox.IsChecked == true && TG_NGB_Toggle == 1 && CheckValue(TG_48Mbps_V))
            {
                double value = double.Parse(TG_48Mbps_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 9);


                TG_PowerControl_Print(set, 9);
            }

            if (TG_36Mbps_CheckBox.IsChecked == true && TG_NGB_Toggle == 1 && CheckValue(TG_36Mbps_V))
            {
                double value = double.Parse(TG_36Mbps_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 10);

                TG_PowerControl_Print(set, 10);
            }
            if (TG_24Mbps_CheckBox.IsChecked == true && TG_NGB_Toggle == 1 && CheckValue(TG_24Mbps_V))
            {
                double value = double.Parse(TG_24Mbps_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 11);


                TG_PowerControl_Print(set, 11);
            }

            if (TG_18Mbps_CheckBox.IsChecked == true && TG_NGB_Toggle == 1 && CheckValue(TG_18Mbps_V))
            {
                double value = double.Parse(TG_18Mbps_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 12);

                TG_PowerControl_Print(set, 12);
            }

            if (TG_12Mbps_CheckBox.IsChecked == true && TG_NGB_Toggle == 1 && CheckValue(TG_12Mbps_V))
            {
                double value = double.Parse(TG_12Mbps_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 13);


                TG_PowerControl_Print(set, 13);
            }

            if (TG_9Mbps_CheckBox.IsChecked == true && TG_NGB_Toggle == 1 && CheckValue(TG_9Mbps_V))
            {
                double value = double.Parse(TG_9Mbps_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 14);


                TG_PowerControl_Print(set, 14);
            }

             // This is the last G row, index 15. Only the B rows, gated on mode 2, follow it.
             if (TG_6Mbps_CheckBox.IsChecked == true && TG_NGB_Toggle == 1 && CheckValue(TG_6Mbps_V))
            {
                double value = double.Parse(TG_6Mbps_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 15);

                TG_PowerControl_Print(set, 15);
            }



              // TG_NGB_Toggle 2 selects the four B rows at indices 16 to 19: 11, 5.5, 2 and 1
              // Mbps. Any mode value other than 0, 1 or 2 would match no block, and the batch
              // would send nothing. The handlers in this file set only those three values.
              if (TG_11Mbps_CheckBox.IsChecked == true && TG_NGB_Toggle == 2 && CheckValue(TG_11Mbps_V))
            {
                double value = double.Parse(TG_11Mbps_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 16);


                TG_PowerControl_Print(set, 16);
            }

            if (TG_5_5Mbps_CheckBox.IsChecked == true && TG_NGB_Toggle == 2 && CheckValue(TG_5_5Mbps_V))
            {
                double value = double.Parse(TG_5_5Mbps_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 17);


                TG_PowerControl_Print(set, 17);
            }

             if (TG_2Mbps_CheckBox.IsChecked == true && TG_NGB_Toggle == 2 && CheckValue(TG_2Mbps_V))
            {
                double value = double.Parse(TG_2Mbps_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 18);


                TG_PowerControl_Print(set, 18);
            }

            // This is the final batch row, index 19, which is the highest index any 2.4G row uses
            // here.
            if (TG_1Mbps_CheckBox.IsChecked == true && TG_NGB_Toggle == 2 && CheckValue(TG_1Mbps_V))
            {
                double value = double.Parse(TG_1Mbps_V.Text.Trim());
                string set = TG_PowerControl_Cal(value, 19);

                TG_PowerControl_Print(set, 19);
            }



        }

        #region 2.4G Toggle

            /// <summary>
            /// Only stores the mode number that the batch send reads. Nothing is sent here, so a
            /// change of mode takes effect on the next Button_Click_5. Value 0 means the N rows.
            /// </summary>
            private void TG_N_TOGGLE(object sender, MouseButtonEventArgs e)
            {
                TG_NGB_Toggle = 0;
            }

                /// <summary>
                /// Value 1 makes the batch send consider only the G rows, indices 8 to 15. Checked
                /// N or B rows are then skipped without validation.
                /// </summary>
                private void TG_G_TOGGLE(object sender, System.Windows.Input.MouseButtonEventArgs e)
            {
                TG_NGB_Toggle = 1;
            }

             /// <summary>
             /// Value 2 makes the batch send consider only the B rows, indices 16 to 19.
             /// </summary>
             private void TG_B_TOGGLE(object sender, System.Windows.Input.MouseButtonEventArgs e)
            {
                TG_NGB_Toggle = 2;
            }



        #endregion


            #region 2.4G Config Setting



    


            /// <summary>
            /// Writes one text line per N row, indices 0 to 7, in the form "name : DV :
            /// DefaultValue, SV : SettingValue, SD : settingdB,". This layout is exactly what
            /// Button_Click_7 parses. Changing the separators, the labels or the trailing comma
            /// shifts the token positions the loader counts on.
            /// </summary>
            private void Button_Click_6(object sender, RoutedEventArgs e)
            {
                POPMessage("[2G]_11N_SettingValue Save");

                // The timestamp goes down to the second and uses MMM, the current culture's
                // abbreviated month name. Two saves within the same second get the same name, and
                // the second save replaces the first because File.WriteAllText overwrites an
                // existing file.
                string currentYMD = System.DateTime.Now.ToString("yyyy_MMM_dd_HH_mm_ss");
                string str = string.Empty;
                 
                for(int i=0; i < 8; i ++)
                    {
                        // The trailing comma matters. The loader joins lines with nothing between
                        // them, so this comma is what keeps one row's SD value apart from the next
                        // row's name.
                        str += TG_MCS[i] + " : DV : " + PowerControl_2G.DefaultValue[i] + ", SV : " + PowerControl_2G.SettingValue[i] + ", SD : " + PowerControl_2G.settingdB[i]+ ",";
                        str += "\n";
                 }
                 // The name is relative and has no extension, so the file lands in the process's
                 // current working directory.
                 File.WriteAllText("[2G]_11N_SettingValue " + currentYMD + "", str);

                 
            }
            /// <summary>
            /// Reads a file in the N save format and puts only its SD column, settingdB, into the
            /// eight N boxes. If the dialog is cancelled or closed, ShowDialog returns false or
            /// null and nothing changes.
            /// </summary>
            private void Button_Click_7(object sender, RoutedEventArgs e)
            {
                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                Nullable<bool> result = openFileDialog.ShowDialog();

                if (result == true)
                {
                   // The chosen path and each line read go to console output only. They play no
                   // part in the parsing.
                   Console.WriteLine("OK      "+openFileDialog.FileName + " " + openFileDialog.SafeFileName);
                   string str = string.Empty;

                    // ReadAllLines strips line endings, and the lines are joined with no
                    // separator. As a result the '\n' in the separator list never occurs, and row
                    // boundaries depend on the trailing comma written by the save.
                    foreach (string line in File.ReadAllLines(openFileDialog.FileName))
                    {
                        Console.WriteLine("{0}", line);
                        str += line;
                    }

                    char[] separatingChars = { ' ', ',','\t' ,'\n', '=' ,':' };
                    // A saved line splits into seven tokens when its name is a single token. For
                    // example, "X : DV : 1, SV : 2, SD : 3," gives X, DV, 1, SV, 2, SD, 3, so
                    // token 7 is row 0's SD value. Each later row's SD value falls 7 tokens
                    // further on. A name containing a separator character adds tokens and shifts
                    // every later row.
                    string[] words = str.Split(separatingChars, System.StringSplitOptions.RemoveEmptyEntries);
                    int cnt = 0;
                    foreach (string s in words)
                    {
                        // The count is 1-based and increases before the switch. Token positions 7,
                        // 14, …, 56 therefore map to MCS7 through MCS0, matching save indices 0 to
                        // 7.
                        cnt++;
                        switch(cnt)
                        {
                            case 7:
                                // The text is assigned unvalidated. Bad numbers are only caught by
                                // CheckValue when the row is later sent.
                                TG_MCS7_V.Text = s;
                                break;
                            case 14:
                                TG_MCS6_V.Text = s;
                                break;
                            case 21:
                                TG_MCS5_V.Text = s;
                                break;
                            case 28:
                                TG_MCS4_V.Text = s;
                                break;
                            case 35:
                                TG_MCS3_V.Text = s;
                                break;
                            case 42:
                                TG_MCS2_V.Text = s;
                                break;
                            case 49:
                                TG_MCS1_V.Text = s;
                                break;
                            case 56:
                                TG_MCS0_V.Text = s;
                                break;
                            // Tokens past 56 are ignored. A file with fewer tokens leaves the
                            // remaining boxes holding their previous text.
                            default:
                                break;
                        }
                        

                      
                    }
                    // All eight N boxes are ticked even if the file filled only some of them.
                    // Nothing is sent here. The values take effect through the batch button with N
                    // mode selected, or through Return in each box.
                    TG_MCS0_CheckBox.IsChecked = true;
                    TG_MCS1_CheckBox.IsChecked = true;
                    TG_MCS2_CheckBox.IsChecked = true;
                    TG_MCS3_CheckBox.IsChecked = true;
                    TG_MCS4_CheckBox.IsChecked = true;
                    TG_MCS5_CheckBox.IsChecked = true;
                    TG_MCS6_CheckBox.IsChecked = true;
                    TG_MCS7_CheckBox.IsChecked = true;




                }
            }


            /// <summary>
            /// Saves the G rows in the N save's layout. The loop runs 0 to 7 for the TG_MBPS_G
            /// names, and the +8 offset maps each row onto PowerControl_2G indices 8 to 15. For
            /// example, i = 0 writes the row for index 8.
            /// </summary>
            private void Button_Click_8(object sender, RoutedEventArgs e)
            {
                POPMessage("[2G]_11G_SettingValue Save");

                // This uses the same second-resolution, culture-dependent timestamp as the N save,
                // so the same same-second overwrite applies.
                string currentYMD = System.DateTime.Now.ToString("yyyy_MMM_dd_HH_mm_ss");
                string str = string.Empty;

                for (int i = 0; i < 8; i++)
                {
                    str += TG_MBPS_G[i] + " : DV : " + PowerControl_2G.DefaultValue[8+i] + ", SV : " + PowerControl_2G.SettingValue[8 + i] + ", SD : " + PowerControl_2G.settingdB[8 + i] + ",";
                    str += "\n";
                }
                File.WriteAllText("[2G]_11G_SettingValue " + currentYMD + "", str);
            }
            /// <summary>
            /// Loads a G save file with the same 7-token stride. Positions 7 through 56 fill the 54
            /// Mbps down to 6 Mbps boxes, matching indices 8 to 15. TG_NGB_Toggle is not changed,
            /// so a batch sends these rows only while G mode is selected.
            /// </summary>
            private void Button_Click_9(object sender, RoutedEventArgs e)
            {
                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                Nullable<bool> result = openFileDialog.ShowDialog();

                if (result == true)
                {
                    Console.WriteLine("OK      " + openFileDialog.FileName + " " + openFileDialog.SafeFileName);
                    string str = string.Empty;

                    // As in the N load, lines are joined without a separator, so the save's
                    // trailing commas are what separate the rows.
                    foreach (string line in File.ReadAllLines(openFileDialog.FileName))
                    {
                        Console.WriteLine("{0}", line);
                        str += line;
                    }

                    char[] separatingChars = { ' ', ',', '\t', '\n', '=', ':' };
                    string[] words = str.Split(separatingChars, System.StringSplitOptions.RemoveEmptyEntries);
                    int cnt = 0;
                    foreach (string s in words)
                    {
                        cnt++;
                        switch (cnt)
                        {
                            case 7:
                                TG_54Mbps_V.Text = s;
                                break;
                            case 14:
                                TG_48Mbps_V.Text = s;
                                break;
                            case 21:
                                TG_36Mbps_V.Text = s;
                                break;
                            case 28:
                                TG_24Mbps_V.Text = s;
                                break;
                            case 35:
                                TG_18Mbps_V.Text = s;
                                break;
                            case 42:
                                TG_12Mbps_V.Text = s;
                                break;
                            case 49:
                                TG_9Mbps_V.Text = s;
                                break;
                            case 56:
                                TG_6Mbps_V.Text = s;
                                break;
                            default:
                                break;
                        }



                    }
                    // The eight G boxes are ticked regardless of how many values the file
                    // supplied. Nothing is sent until a batch or Return.
                    TG_54Mbps_CheckBox.IsChecked = true;
                    TG_48Mbps_CheckBox.IsChecked = true;
                    TG_36Mbps_CheckBox.IsChecked = true;
                    TG_24Mbps_CheckBox.IsChecked = true;
                    TG_18Mbps_CheckBox.IsChecked = true;
                    TG_12Mbps_CheckBox.IsChecked = true;
                    TG_9Mbps_CheckBox.IsChecked = true;
                    TG_6Mbps_CheckBox.IsChecked = true;




                }
            }




            /// <summary>
            /// Saves the four B rows. The loop runs 0 to 3, and the +16 offset covers
            /// PowerControl_2G indices 16 to 19, which are the last four 2.4G indices.
            /// </summary>
            private void Button_Click_10(object sender, RoutedEventArgs e)
            {
                POPMessage("[2G]_11B_SettingValue Save");

                string currentYMD = System.DateTime.Now.ToString("yyyy_MMM_dd_HH_mm_ss");
                string str = string.Empty;

                for (int i = 0; i < 4; i++)
                {
                    str += TG_MBPS_B[i] + " : DV : " + PowerControl_2G.DefaultValue[16 + i] + ", SV : " + PowerControl_2G.SettingValue[16 + i] + ", SD : " + PowerControl_2G.settingdB[16 + i] + ",";
                    str += "\n";
                }
                File.WriteAllText("[2G]_11B_SettingValue " + currentYMD + "", str);
            }
            /// <summary>
            /// Loads a B save file. With four rows, only token positions 7, 14, 21 and 28 are used,
            /// filling 11, 5.5, 2 and 1 Mbps. The switch has no default, so every other position
            /// simply matches nothing.
            /// </summary>
            private void Button_Click_11(object sender, RoutedEventArgs e)
            {
                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                Nullable<bool> result = openFileDialog.ShowDialog();

                if (result == true)
                {
                    Console.WriteLine("OK      " + openFileDialog.FileName + " " + openFileDialog.SafeFileName);
                    string str = string.Empty;

                    foreach (string line in File.ReadAllLines(openFileDialog.FileName))
                    {
                        Console.WriteLine("{0}", line);
                        str += line;
                    }

                    char[] separatingChars = { ' ', ',', '\t', '\n', '=', ':' };
                    string[] words = str.Split(separatingChars, System.StringSplitOptions.RemoveEmptyEntries);
                    int cnt = 0;
                    foreach (string s in words)
                    {
                        cnt++;
                        switch (cnt)
                        {
                            case 7:
                                TG_11Mbps_V.Text = s;
                                break;
                            case 14:
                                TG_5_5Mbps_V.Text = s;
                                break;
                            case 21:
                                TG_2Mbps_V.Text = s;
                                break;
                            case 28:
                                TG_1Mbps_V.Text = s;
                                break;
                        }

                    }
                    // All four B boxes are ticked even for a short file. The values are sent only
                    // by the batch in B mode or by Return in each box.
                    TG_11Mbps_CheckBox.IsChecked = true;
                    TG_5_5Mbps_CheckBox.IsChecked = true;
                    TG_2Mbps_CheckBox.IsChecked = true;
                    TG_1Mbps_CheckBox.IsChecked = true;
                }
            }



            #region 2.4G N Mode
            /// <summary>
            /// Acts only on the Return key; other keys pass through untouched. Unlike the batch,
            /// this sends the row regardless of its checkbox and of TG_NGB_Toggle.
            /// </summary>
            private void T_N_MCS7_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    // A zero DefaultValue for this row's index counts as not initialised, and the
                    // send stops with a message. The index checked here must equal the one passed
                    // to Cal and Print.
                    if (PowerControl_2G.DefaultValue[0] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    // As in the batch send, empty or non-numeric text is refused with a message.
                    if (!CheckValue(TG_MCS7_V)) return;
                    double value = double.Parse(TG_MCS7_V.Text.Trim());
                    // Index 0 is the MCS7 row, the same index the batch uses for this box.
                    string set = TG_PowerControl_Cal(value, 0);


                    TG_PowerControl_Print(set, 0);
                }


            }

            /// <summary>
            /// This follows the MCS7 handler's steps for index 1. The DefaultValue check, Cal and
            /// Print all use 1, matching the batch's MCS6 row.
            /// </summary>
            private void T_N_MCS6_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[1] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_MCS6_V)) return;
                    double value = double.Parse(TG_MCS6_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 1);


                    TG_PowerControl_Print(set, 1);
                }

            }

            /// <summary>
            /// The MCS5 row is index 2, so the initialisation check and the send both use
            /// PowerControl_2G slot 2.
            /// </summary>
            private void T_N_MCS5_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[2] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_MCS5_V)) return;
                    double value = double.Parse(TG_MCS5_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 2);


                    TG_PowerControl_Print(set, 2);
                }

            }

            /// <summary>
            /// The MCS4 row is index 3, matching the batch's fourth N row and the fourth line of
            /// the N save file.
            /// </summary>
            private void T_N_MCS4_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[3] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_MCS4_V)) return;
                    double value = double.Parse(TG_MCS4_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 3);


                    TG_PowerControl_Print(set, 3);
                }

            }

            /// <summary>
            /// The MCS3 row is index 4. Pressing Return here sends this row even while the mode
            /// toggle selects G or B.
            /// </summary>
            private void T_N_MCS3_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[4] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_MCS3_V)) return;
                    double value = double.Parse(TG_MCS3_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 4);


                    TG_PowerControl_Print(set, 4);
                }

            }

            /// <summary>
            /// The MCS2 row is index 5. A zero DefaultValue[5] blocks the send before CheckValue is
            /// reached, so no validation message appears in that case.
            /// </summary>
            private void T_N_MCS2_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[5] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_MCS2_V)) return;
                    double value = double.Parse(TG_MCS2_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 5);


                    TG_PowerControl_Print(set, 5);
                }

            }

            /// <summary>
            /// The MCS1 row is index 6, which is the seventh line of the N save file.
            /// </summary>
            private void T_N_MCS1_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[6] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_MCS1_V)) return;
                    double value = double.Parse(TG_MCS1_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 6);


                    TG_PowerControl_Print(set, 6);
                }

            }

            /// <summary>
            /// MCS0 is the last N row at index 7, where the index has reached its highest N value
            /// while the MCS number has reached its lowest.
            /// </summary>
            private void T_N_MCS0_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[7] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_MCS0_V)) return;
                    double value = double.Parse(TG_MCS0_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 7);


                    TG_PowerControl_Print(set, 7);
                }

            }

            #endregion

            #region 2.4G G Mode
            /// <summary>
            /// The 54 Mbps G row is index 8, the first G slot. It sends regardless of the checkbox
            /// and of whether G is the selected toggle mode.
            /// </summary>
            private void T_G_54M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[8] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_54Mbps_V)) return;
                    double value = double.Parse(TG_54Mbps_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 8);


                    TG_PowerControl_Print(set, 8);
                }

            }

            /// <summary>
            /// The 48 Mbps row is index 9. The DefaultValue guard and the Cal/Print calls share
            /// that index.
            /// </summary>
            private void T_G_48M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[9] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_48Mbps_V)) return;
                    double value = double.Parse(TG_48Mbps_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 9);


                    TG_PowerControl_Print(set, 9);
                }

            }

            /// <summary>
            /// The 36 Mbps row is index 10, which is the third line of the G save file.
            /// </summary>
            private void T_G_36M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[10] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_36Mbps_V)) return;
                    double value = double.Parse(TG_36Mbps_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 10);


                    TG_PowerControl_Print(set, 10);
                }

            }

            /// <summary>
            /// The 24 Mbps row is index 11. It uses the same DefaultValue guard and CheckValue, Cal
            /// and Print steps as the N rows.
            /// </summary>
            private void T_G_24M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[11] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_24Mbps_V)) return;
                    double value = double.Parse(TG_24Mbps_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 11);


                    TG_PowerControl_Print(set, 11);
                }

            }

            /// <summary>
            /// The 18 Mbps row is index 12, reached in the G save loop at i = 4.
            /// </summary>
            private void T_G_18M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[12] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_18Mbps_V)) return;
                    double value = double.Parse(TG_18Mbps_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 12);


                    TG_PowerControl_Print(set, 12);
                }

            }

            /// <summary>
            /// The 12 Mbps row is index 13, which is load token position 42.
            /// </summary>
            private void T_G_12M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[13] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_12Mbps_V)) return;
                    double value = double.Parse(TG_12Mbps_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 13);


                    TG_PowerControl_Print(set, 13);
                }

            }

            /// <summary>
            /// The 9 Mbps row is index 14, which is load token position 49.
            /// </summary>
            private void T_G_9M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[14] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_9Mbps_V)) return;
                    double value = double.Parse(TG_9Mbps_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 14);


                    TG_PowerControl_Print(set, 14);
                }

            }

            /// <summary>
            /// 6 Mbps is the last G row at index 15, which is load token position 56, the highest
            /// position the loaders read.
            /// </summary>
            private void T_G_6M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[15] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_6Mbps_V)) return;
                    double value = double.Parse(TG_6Mbps_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 15);


                    TG_PowerControl_Print(set, 15);
                }

            }

            #endregion

            #region 2.4G B Mode
         

            /// <summary>
            /// The 11 Mbps B row is index 16, the first B slot. It sends on Return whatever the
            /// checkbox or toggle state.
            /// </summary>
            private void T_B_11M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[16] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_11Mbps_V)) return;
                    double value = double.Parse(TG_11Mbps_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 16);


                    TG_PowerControl_Print(set, 16);
                }

            }

            /// <summary>
            /// The 5.5 Mbps row is index 17. Its box name uses an underscore in place of the
            /// decimal point.
            /// </summary>
            private void T_B_5_5M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[17] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_5_5Mbps_V)) return;
                    double value = double.Parse(TG_5_5Mbps_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 17);


                    TG_PowerControl_Print(set, 17);
                }

            }

            /// <summary>
            /// The 2 Mbps row is index 18, which is B load token position 21.
            /// </summary>
            private void T_B_2M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[18] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_2Mbps_V)) return;
                    double value = double.Parse(TG_2Mbps_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 18);


                    TG_PowerControl_Print(set, 18);
                }
            }

            /// <summary>
            /// 1 Mbps is index 19, the last 2.4G row and B load token position 28.
            /// </summary>
            private void T_B_1M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (PowerControl_2G.DefaultValue[19] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }


                    if (!CheckValue(TG_1Mbps_V)) return;
                    double value = double.Parse(TG_1Mbps_V.Text.Trim());
                    string set = TG_PowerControl_Cal(value, 19);


                    TG_PowerControl_Print(set, 19);
                }
            }





        #endregion


        #endregion

        #region 5G Config Setting

        #region 5G N Mode
        /// <summary>
        /// The 5G handlers guard on PowerControl_5G.DefaultValue and call PowerControl_Cal and
        /// PowerControl_Print rather than the TG_ versions. Here the box number follows the index,
        /// not the handler name: F_N_MCSk reads FG_MCS(7−k)_V at index 7−k, so this handler reads
        /// FG_MCS0_V at index 0.
        /// </summary>
        private void F_N_MCS7_Enter(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (PowerControl_5G.DefaultValue[0] == 0)
                {
                    POPMessage("You do not PowerControl init");
                    return;
                }


                if (!CheckValue(FG_MCS0_V)) return;
                double value = double.Parse(FG_MCS0_V.Text.Trim());
                string set = PowerControl_Cal(value, 0);


                PowerControl_Print(set, 0);
            }


        }

        /// <summary>
        /// Following that pattern, this handler reads FG_MCS1_V and checks, calculates and prints
        /// index 1 of the 5G arrays.
        /// </summary>
        private void F_N_MCS6_Enter(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (PowerControl_5G.DefaultValue[1] == 0)
                {
                    POPMessage("You do not PowerControl init");
                    return;
                }


                if (!CheckValue(FG_MCS1_V)) return;
                double value = double.Parse(FG_MCS1_V.Text.Trim());
                string set = PowerControl_Cal(value, 1);


                PowerControl_Print(set, 1);
            }

        }

        /// <summary>
        /// This handler reads FG_MCS2_V at index 2. It acts on Return only, and no checkbox or mode
        /// toggle takes part.
        /// </summary>
        private void F_N_MCS5_Enter(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (PowerControl_5G.DefaultValue[2] == 0)
                {
                    POPMessage("You do not PowerControl init");
                    return;
                }


                if (!CheckValue(FG_MCS2_V)) return;
                double value = double.Parse(FG_MCS2_V.Text.Trim());
                string set = PowerControl_Cal(value, 2);


                PowerControl_Print(set, 2);
            }

        }

        /// <summary>
        /// This handler reads FG_MCS3_V at 5G index 3. A zero PowerControl_5G.DefaultValue[3] stops
        /// the send with the initialisation message.
        /// </summary>
        private void F_N_MCS4_Enter(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (PowerControl_5G.DefaultValue[3] == 0)
                {
                    POPMessage("You do not PowerControl init");
                    return;
                }


                if (!CheckValue(FG_MCS3_V)) return;
                double value = double.Parse(FG_MCS3_V.Text.Trim());
                string set = PowerControl_Cal(value, 3);


                PowerControl_Print(set, 3);
            }

        }

        /// <summary>
        /// This handler reads FG_MCS4_V at index 4. The 2.4G arrays are not consulted anywhere in
        /// this handler.
        /// </summary>
        private void F_N_MCS3_Enter(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (PowerControl_5G.DefaultValue[4] == 0)
                {
                    POPMessage("You do not PowerControl init");
                    return;
                }


                if (!CheckValue(FG_MCS4_V)) return;
                double value = double.Parse(FG_MCS4_V.Text.Trim());
                string set = PowerControl_Cal(value, 4);


                PowerControl_Print(set, 4);
            }

        }

        /// <summary>
        /// This handler reads FG_MCS5_V at index 5. The guard index and the Cal/Print index must
        /// stay equal.
        /// </summary>
        private void F_N_MCS2_Enter(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (PowerControl_5G.DefaultValue[5] == 0)
                {
                    POPMessage("You do not PowerControl init");
                    return;
                }


                if (!CheckValue(FG_MCS5_V)) return;
                double value = double.Parse(FG_MCS5_V.Text.Trim());
                string set = PowerControl_Cal(value, 5);


                PowerControl_Print(set, 5);
            }

        }

        /// <summary>
        /// This handler reads FG_MCS6_V at index 6 of PowerControl_5G.
        /// </summary>
        private void F_N_MCS1_Enter(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (PowerControl_5G.DefaultValue[6] == 0)
                {
                    POPMessage("You do not PowerControl init");
                    return;
                }


                if (!CheckValue(FG_MCS6_V)) return;
                double value = double.Parse(FG_MCS6_V.Text.Trim());
                string set = PowerControl_Cal(value, 6);


                PowerControl_Print(set, 6);
            }

        }

        /// <summary>
        /// This handler reads FG_MCS7_V at index 7, the last 5G N slot.
        /// </summary>
        private void F_N_MCS0_Enter(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (PowerControl_5G.DefaultValue[7] == 0)
                {
                    POPMessage("You do not PowerControl init");
                    return;
                }


                if (!CheckValue(FG_MCS7_V)) return;
                double value = double.Parse(FG_MCS7_V.Text.Trim());
                string set = PowerControl_Cal(value, 7);


                PowerControl_Print(set, 7);
            }

        }

        #endregion

        #region 5G G Mode
        /// <summary>
        /// The 5G G handlers continue at indices 8 upward, with box names matching the rate: 54
        /// Mbps is index 8 and reads FG_54Mbps_V.
        /// </summary>
        private void F_G_54M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (PowerControl_5G.DefaultValue[8] == 0)
                {
                    POPMessage("You do not PowerControl init");
                    return;
                }


                if (!CheckValue(FG_54Mbps_V)) return;
                double value = double.Parse(FG_54Mbps_V.Text.Trim());
                string set = PowerControl_Cal(value, 8);


                PowerControl_Print(set, 8);
            }

        }

        /// <summary>
        /// 48 Mbps is 5G index 9. It uses the same Return, guard, CheckValue, Cal and Print
        /// sequence.
        /// </summary>
        private void F_G_48M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (PowerControl_5G.DefaultValue[9] == 0)
                {
                    POPMessage("You do not PowerControl init");
                    return;
                }


                if (!CheckValue(FG_48Mbps_V)) return;
                double value = double.Parse(FG_48Mbps_V.Text.Trim());
                string set = PowerControl_Cal(value, 9);


                PowerControl_Print(set, 9);
            }

        }

        /// <summary>
        /// 36 Mbps is 5G index 10. A zero DefaultValue[10] blocks it.
        /// </summary>
        private void F_G_36M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (PowerControl_5G.DefaultValue[10] == 0)
                {
                    POPMessage("You do not PowerControl init");
                    return;
                }


                if (!CheckValue(FG_36Mbps_V)) return;
                double value = double.Parse(FG_36Mbps_V.Text.Trim());
                string set = PowerControl_Cal(value, 10);


                PowerControl_Print(set, 10);
            }

        }

        /// <summary>
        /// 24 Mbps is 5G index 11, the highest 5G index handled here.
        /// </summary>
        private void F_G_24M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (PowerControl_5G.DefaultValue[11] == 0)
                {
                    POPMessage("You do not PowerControl init");
                    return;
                }


                if (!CheckValue(FG_24Mbps_V)) return;
                double value = double.Parse(FG_24Mbps_V.Text.Trim());
                string set = PowerControl_Cal(value, 11);


                PowerControl_Print(set, 11);
            }

        }

        #endregion
        #endregion
        #endregion








    }
}
