/*
 * Entry point that runs the MultResFinder window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace MultResFinder
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
