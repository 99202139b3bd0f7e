using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TorvaNex.AuxPlgs;

namespace TorvaNex.AuthPlgs
{
    /// <summary>
    /// The library dialog's state: the account's library, the chosen list positions, units and
    /// view, and the product ids shown in the last list.
    /// </summary>
    public class AC900
    {
        public class ReportFormat
        {
            public int Percent { get; set; }

            public string Msg { get; set; }
        }

        private const string RegistryPath = "Software\\Seldavia\\TorvaNex";

        public int AppId { get; }
        public List<object> Library { get; private set; }
        public List<int> ProdIdx { get; set; }
        public List<int> Lst5i { get; set; }
        public List<int> Lst5iu { get; set; }
        public List<int> ProductIds { get; set; }
        public string Units { get; set; }
        public string CurrentView { get; set; }

        /// <summary>
        /// The per-user Library folder that Product uses, ending with a separator.
        /// </summary>
        public string AppFilePath { get; }

        public AC900(string localpass, int appId)
        {
            AppId = appId;
            Units = RegistryUtil.GetReg(RegistryPath, "*units", false) as string ?? "Meter";
            CurrentView = RegistryUtil.GetReg(RegistryPath, "cur_view", false) as string ?? "plan";
            AppFilePath = Path.Combine(Environment.GetEnvironmentVariable("USERPROFILE"), "AppData", "Roaming", "Seldavia", "TorvaNex", "Library") + Path.DirectorySeparatorChar;
            InitializeLibrary();
        }

        public void InitializeLibrary()
        {
            Library = MyLibrary.GetLibrary();
            ProdIdx = MyLibrary.GetProdIdx();
            Lst5i = ListBox5i();
            Lst5iu = ListBox5iu();
        }

        /// <summary>
        /// Slot `slot` of the rows whose levels 1 to i-1 sit at the positions in ProdIdx, ordered
        /// by each row's position at level i.
        /// </summary>
        private IEnumerable<object> ListItems(int i, int slot)
        {
            SortedDictionary<int, object> items = new SortedDictionary<int, object>();
            foreach (List<object> row in Library?.OfType<List<object>>() ?? Enumerable.Empty<List<object>>()) {
                if (Enumerable.Range(0, i - 1).All(k => row[k * 5 + 3] is int pos && pos == ProdIdx[k]) && row[(i - 1) * 5 + 3] is int position) {
                    items[position] = row[slot];
                }
            }
            return items.Values;
        }

        public string[] ListBoxArray(int i)
        {
            return ListItems(i, (i - 1) * 5 + 4).Select(name => name.ToString()).ToArray();
        }

        public List<int> ListBox5i()
        {
            return ListItems(5, 21).OfType<int>().ToList();
        }

        /// <summary>
        /// The products of the last list whose script is missing or outdated.
        /// </summary>
        public List<int> ListBox5iu()
        {
            return Lst5i.Where(id => !Product.IsUpToDate(id)).ToList();
        }

        public string MatchProductNames(string text)
        {
            if (!string.IsNullOrWhiteSpace(text)) {
                string match = MyLibrary.GetProductNames()?.FirstOrDefault(name => name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
                if (match != null) {
                    return match;
                }
            }
            return "No items match your search.";
        }
    }
}
