using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using TorvaNex.AuxPlgs;

namespace TorvaNex.AuthPlgs
{
    /// <summary>
    /// The library dialog's state: the account's library, the chosen list positions, units and
    /// view, and the product ids shown in the last list; and the calls to the library server.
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

        /// <summary>
        /// The library server: the environment variable TORVANEX_SERVER, else the vendor's site.
        /// </summary>
        private static string ServerUrl => (Environment.GetEnvironmentVariable("TORVANEX_SERVER") ?? "https://www.torvanex.example/").TrimEnd('/') + "/";

        private static string Email => RegistryUtil.GetReg(RegistryPath, "act_email") as string ?? "";

        /// <summary>
        /// A form body: name and value pairs, the values URL-encoded.
        /// </summary>
        private static string Form(params string[] pairs)
        {
            return string.Join("&", Enumerable.Range(0, pairs.Length / 2).Select(i => pairs[2 * i] + "=" + Uri.EscapeDataString(pairs[2 * i + 1])));
        }

        /// <summary>
        /// The status of a failed call: the number in its "status=..." answer, else -1.
        /// </summary>
        private static int Failure(string answer, IProgress<ReportFormat> progress)
        {
            progress.Report(new ReportFormat { Percent = 0, Msg = "The library server answered " + answer });
            return answer.StartsWith("status=") && int.TryParse(answer.Substring(7), out int status) ? status : -1;
        }

        /// <summary>
        /// Posts to the server and stores the account's library that it answers, with the
        /// resources list of each product; success on a stored library, else the failure status.
        /// </summary>
        private async Task<int?> StoreUserLibrary(string command, string form, int success, IProgress<ReportFormat> progress)
        {
            progress.Report(new ReportFormat { Percent = 10, Msg = "Importing your library..." });
            Sql sql = new Sql();
            string rows = await sql.Post(ServerUrl + command, form, true);
            if (!rows.StartsWith("(")) {
                return Failure(rows, progress);
            }
            RegistryUtil.SetReg(RegistryPath, "act_library", rows == "()" ? "Your library is empty." : rows);
            foreach (int productId in MyLibrary.GetProductIds() ?? new List<int>()) {
                string resources = await sql.Post(ServerUrl + "resources", Form("id", productId.ToString()), true);
                if (!resources.StartsWith("(")) {
                    return Failure(resources, progress);
                }
                RegistryUtil.SetReg(RegistryPath + "\\" + productId, "resources", resources);
            }
            progress.Report(new ReportFormat { Percent = 100, Msg = "Completed" });
            return success;
        }

        /// <summary>
        /// For the application's id, imports the account's library (80); for a product's id,
        /// downloads its script and resource files again (80).
        /// </summary>
        public async Task<int?> ImportUserLibrary(int id, IProgress<ReportFormat> progress)
        {
            if (id == AppId) {
                return await StoreUserLibrary("library", Form("email", Email, "appid", AppId.ToString()), 80, progress);
            }
            string script = Product.GetFilePath(id, "VLX");
            string result = await DownloadFileAsync(script, progress);
            foreach (string name in Product.GetResources(id) ?? new List<string>()) {
                if (result == "status=12" && name != Path.GetFileName(script)) {
                    result = await DownloadFileAsync(AppFilePath + name, progress);
                }
            }
            return result == "status=12" ? 80 : Failure(result, progress);
        }

        public Task<int?> ImportUserLibraryAfterAdd(int appId, string productIds, IProgress<ReportFormat> progress)
        {
            return StoreUserLibrary("add", Form("email", Email, "appid", appId.ToString(), "ids", productIds), 60, progress);
        }

        public Task<int?> ImportUserLibraryAfterRemove(int appId, string productIds, IProgress<ReportFormat> progress)
        {
            return StoreUserLibrary("remove", Form("email", Email, "appid", appId.ToString(), "ids", productIds), 70, progress);
        }

        /// <summary>
        /// The ids of the products waiting to be added, separated by spaces, or null.
        /// </summary>
        public string GetPlgs()
        {
            return RegistryUtil.GetReg(RegistryPath, "Plgs") as string;
        }

        public Task<int?> ImportAddedPlgs(IProgress<ReportFormat> progress, string plgs)
        {
            return ImportUserLibraryAfterAdd(AppId, plgs, progress);
        }

        /// <summary>
        /// Fetches the server's file of the path's name into path, reporting the percent done;
        /// "status=12" once it is written.
        /// </summary>
        public async Task<string> DownloadFileAsync(string path, IProgress<ReportFormat> progress)
        {
            string name = Path.GetFileName(path);
            try {
                using (HttpClient client = new HttpClient())
                using (HttpResponseMessage response = await client.GetAsync(ServerUrl + "files/" + Uri.EscapeDataString(name), HttpCompletionOption.ResponseHeadersRead)) {
                    if (!response.IsSuccessStatusCode) {
                        progress.Report(new ReportFormat { Percent = 0, Msg = name + " could not be downloaded." });
                        return "status=" + (int)response.StatusCode;
                    }
                    long total = response.Content.Headers.ContentLength ?? -1;
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using (Stream input = await response.Content.ReadAsStreamAsync())
                    using (FileStream output = File.Create(path)) {
                        byte[] buffer = new byte[8192];
                        long done = 0;
                        int read;
                        while ((read = await input.ReadAsync(buffer, 0, buffer.Length)) > 0) {
                            await output.WriteAsync(buffer, 0, read);
                            done += read;
                            if (total > 0) {
                                progress.Report(new ReportFormat { Percent = (int)(done * 100 / total), Msg = "Downloading " + name });
                            }
                        }
                    }
                }
                return "status=12";
            } catch (Exception ex) {
                progress.Report(new ReportFormat { Percent = 0, Msg = ex.Message });
                return "status=340";
            }
        }

        /// <summary>
        /// Readies a product to run: downloads its script when missing; an unlicensed product
        /// goes to the buy or subscribe dialog (0); else the script's load is queued and the id
        /// comes back.
        /// </summary>
        public async Task<int?> WarmUpProductId(int productId, IProgress<ReportFormat> progress)
        {
            string script = Product.GetFilePath(productId, "VLX");
            if (!File.Exists(script)) {
                string result = await DownloadFileAsync(script, progress);
                if (result != "status=12") {
                    return Failure(result, progress);
                }
            }
            if (!User.IsLicensed(productId)) {
                Product.BuySubscribe(productId);
                return 0;
            }
            new LispLoader().LoadLibraryTools(Path.GetFileName(script));
            return productId;
        }
    }
}
