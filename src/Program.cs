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

        // the menu's names of the main and sub choices, as FileSelectDialog's cases name them
        private static readonly string[] MAIN_CHOICES = { "Tobin Shape File", "Tobin ASCII File", "Louisiana DNR", "OOSA", "SCOUT" };
        private static readonly string[][] SUB_CHOICES = {
            new[] { "Lease", "Mineral Right", "Wells", "Townships", "Culture", "Surveys" },
            new[] { "BAS File", "WCS File" },
            new[] { "Tobin Townships", "Tobin Surveys", "Tideland County", "Tideland Plats", "Tideland State",
                    "Tobin Wells", "Depth Data", "Lease Fields", "Huish Locations", "Mineral Control" } };

        // the description that the host's menu hands the Load Shape File dialog
        private static string Describe(int nMain, int nSub)
        {
            if (nMain < 0 || nMain >= MAIN_CHOICES.Length)
                return "";
            if (nMain >= SUB_CHOICES.Length || nSub < 0 || nSub >= SUB_CHOICES[nMain].Length)
                return MAIN_CHOICES[nMain];
            return MAIN_CHOICES[nMain] + " - " + SUB_CHOICES[nMain][nSub];
        }

        [STAThread]
        static int Main(string[] args)
        {
            Form dialog = null;
            int nMain, nSub;
            string word = (args.Length > 0) ? args[0].ToLower() : "";
            if (word == "shape" && args.Length == 3 && int.TryParse(args[1], out nMain) && int.TryParse(args[2], out nSub))
            {
                FileSelectDialog shape = new FileSelectDialog { MainSelection = nMain, SubSelection = nSub };
                shape.SetEGText(Describe(nMain, nSub));
                dialog = shape;
            }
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
