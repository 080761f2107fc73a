using System;
using System.Windows.Forms;

namespace FenlaLin
{
    // Start of the loader dialogs in place of the database manager's menu:
    //   FenlaLin.exe shape <main> <sub>   Load Shape File dialog (FileSelectDialog)
    //   FenlaLin.exe lease | ownership | paleo
    static class Program
    {
        private const string USAGE = "usage: FenlaLin.exe shape <main> <sub> | lease | ownership | paleo";

        [STAThread]
        static int Main(string[] args)
        {
            Form dialog = null;
            int nMain, nSub;
            string word = (args.Length > 0) ? args[0].ToLower() : "";
            if (word == "shape" && args.Length == 3 && int.TryParse(args[1], out nMain) && int.TryParse(args[2], out nSub))
                dialog = new FileSelectDialog { MainSelection = nMain, SubSelection = nSub };
            else if (word == "lease" && args.Length == 1)
                dialog = new EgTobinLease();
            else if (word == "ownership" && args.Length == 1)
                dialog = new EgTobinOwnership();
            else if (word == "paleo" && args.Length == 1)
                dialog = new EgPaleoLoader();
            if (dialog == null)
            {
                Console.Error.WriteLine(USAGE);
                return 2;
            }
            Application.EnableVisualStyles();
            Application.Run(dialog);
            return 0;
        }
    }
}
