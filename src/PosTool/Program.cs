using System;
using System.Threading;
using System.Windows.Forms;

namespace serial
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(CreateForm());
        }

        public static Form1 CreateForm()
        {
            Form1 form = new Form1();
            // Mono's SerialPort never raises DataReceived, so on Mono this thread hands the bytes
            // that arrive on the open port to the form's handler every 10 ms.
            if (Type.GetType("Mono.Runtime") != null)
            {
                Thread reader = new Thread(delegate ()
                {
                    while (!form.IsDisposed)
                    {
                        try
                        {
                            if (form.ComDevice.IsOpen && form.ComDevice.BytesToRead > 0)
                            {
                                form.SerialDataRecv(form.ComDevice, null);
                            }
                        }
                        catch
                        {
                        }
                        Thread.Sleep(10);
                    }
                });
                reader.IsBackground = true;
                reader.Start();
            }
            return form;
        }
    }
}
