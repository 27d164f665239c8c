using System;
using System.IO;
using System.Windows.Forms;

namespace BetManager
{
    static class Program
    {
        /// <summary>
        /// Opens the statistics window on the bet database named by the first argument, else on
        /// the data/bets.xml that the build copies beside the exe.
        /// </summary>
        [STAThread]
        static void Main(String[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            String path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "bets.xml");
            Application.Run(new StatisticsForm(new Manager(path)));
        }
    }
}
