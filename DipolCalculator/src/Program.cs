using System;
using System.Windows.Forms;

namespace DipolCalculator
{
    static class Program
    {
        /// <summary>
        /// Opens the main window only when the licence check passes.
        /// </summary>
        [STAThread]
        static void Main()
        {
            if (CCommon.setJWD()) Application.Run(new Form1());
        }
    }
}
