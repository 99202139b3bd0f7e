/*
 * Reads a product catalogue and licence data kept in the Windows registry and exposes them to
 * AutoCAD commands and AutoLISP functions. MyLibrary turns the stored catalogue, a list of flat
 * rows, into product ids, product names and a checked five-level index. Product builds on that
 * catalogue to locate each product's script and images, its registry subkey, script version and
 * licence key, and User judges licensing from those keys. The other classes queue script loads,
 * store free-form field records in a LiteDB file, run a selection prompt that can return a typed
 * keyword instead of a selection, post form data over HTTP, and look up embedded bitmaps.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using System.Drawing;
using LiteDB;
using System.Security.Cryptography;
using Microsoft.Win32;
using ObjectId = Autodesk.AutoCAD.DatabaseServices.ObjectId;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using TorvaNex;
using TorvaNex.AuthPlgs;
using TorvaNex.AuxPlgs;
using TorvaNex.FormPlgs;
namespace TorvaNex
{
    /// <summary>
    /// Reads the catalogue from the user's registry key. Each row is a flat List&lt;object&gt;
    /// whose fields are read by fixed position: level values at 3, 8, 13, 18 and 23 (j*5+3), the
    /// product id at 21 and the product name at 24.
    /// </summary>
    internal static class MyLibrary
    {
        /// <summary>
        /// One relative key serves both hives; each call chooses the hive through isHKCU, so
        /// act_library and prodidx can live in different hives under the same path.
        /// </summary>
        private const string RegistryPath = "Software\\Seldavia\\TorvaNex";
        /// <summary>
        /// Returns the catalogue rows, or null when there are none. A missing value is seeded with
        /// the placeholder text so later reads find it. The placeholder, or any value RegistryUtil
        /// does not return as a List&lt;object&gt;, also yields null, so every caller has to expect
        /// null.
        /// </summary>
        public static List<object> GetLibrary()
        {
            object val = RegistryUtil.GetReg(RegistryPath, "act_library", isHKCU: true);
            if (val == null) {
                RegistryUtil.SetReg(RegistryPath, "act_library", "Your library is empty.", isHKCU: true);
                return null;
            }
            if (val.ToString() == "Your library is empty.") {
                return null;
            }
            if (val is List<object> result) {
                return result;
            }
            return null;
        }
        /// <summary>
        /// Returns five level values and falls back to all zeros. A missing value is seeded with
        /// the text (0 0 0 0 0) and zeros are returned. A list value keeps only its int items, so
        /// other entries are dropped before ValidateProdIdx, which reads the first five.
        /// </summary>
        public static List<int> GetProdIdx()
        {
            object val = RegistryUtil.GetReg(RegistryPath, "prodidx", isHKCU: false);
            if (val == null) {
                RegistryUtil.SetReg(RegistryPath, "prodidx", "(0 0 0 0 0)", isHKCU: false);
                return new List<int>
                {
                    0,
                    0,
                    0,
                    0,
                    0
                };
            }
            if (val is List<object> source) {
                List<int> list = source.OfType<int>().ToList();
                return ValidateProdIdx(list);
            }
            return new List<int>
            {
                0,
                0,
                0,
                0,
                0
            };
        }
        /// <summary>
        /// Cuts the index back to the longest leading run that some catalogue row shares, then pads
        /// it with zeros to five. Example: input (2 4 7 0 0) and one row whose levels begin 2 4 9.
        /// Level 1 matches (2) and level 2 matches (2 4). Level 3 needs (2 4 7) and fails, and
        /// levels 4 and 5 need longer prefixes no row has, so the result is (2 4 0 0 0).
        /// </summary>
        public static List<int> ValidateProdIdx(List<int> prodidx)
        {
            List<object> library = GetLibrary();
            if (library != null) {
                List<int> validated = new List<int>();
                List<int> prefix = new List<int>();
                for (int i = 1; i <= 5; i++) {
                    // prefix grows every level whether or not the level before matched. A later
                    // level can therefore still match a row on the full prefix and replace the
                    // kept value.
                    prefix.Add(prodidx[i - 1]);
                    foreach (List<object> row in library) {
                        List<int> rowPrefix = new List<int>();
                        for (int j = 0; j < i; j++) {
                            // A row whose level at this position is not an int adds nothing, so
                            // its prefix comes out short and cannot match at this level or any
                            // later one.
                            if (row[j * 5 + 3] is int level) {
                                rowPrefix.Add(level);
                            }
                        }
                        // The first matching row ends the search for this level; only the prefix
                        // is kept, never the row.
                        if (rowPrefix.SequenceEqual(prefix)) {
                            validated = new List<int>(prefix);
                            break;
                        }
                    }
                }
                // No level matched at all, so the result becomes all zeros once padded.
                if (validated.Count == 0) {
                    validated.Add(0);
                }
                // Pads a partial match to five entries, e.g. (2 4) becomes (2 4 0 0 0).
                while (validated.Count < 5) {
                    validated.Add(0);
                }
                return validated;
            }
            // Without a catalogue nothing can be checked, so the result falls back to zeros, not
            // to the input.
            return new List<int>
            {
                0,
                0,
                0,
                0,
                0
            };
        }
        /// <summary>
        /// Collects distinct names from field 24 in first-seen order and skips items that are not
        /// rows. A null name is kept once like any other value. Null means there is no catalogue.
        /// </summary>
        public static List<string> GetProductNames()
        {
            List<object> library = GetLibrary();
            if (library != null) {
                List<string> names = new List<string>();
                foreach (object item in library) {
                    if (item is List<object> row) {
                        // The cast needs field 24 to be text or null; any other type throws.
                        string name = (string)row[24];
                        if (!names.Contains(name)) {
                            names.Add(name);
                        }
                    }
                }
                return names;
            }
            return null;
        }
        /// <summary>
        /// Collects distinct ids from field 21 in first-seen order. The unboxing cast needs an int
        /// in that field, and null means there is no catalogue.
        /// </summary>
        public static List<int> GetProductIds()
        {
            List<object> library = GetLibrary();
            if (library != null) {
                List<int> ids = new List<int>();
                foreach (object item in library) {
                    if (item is List<object> row) {
                        int id = (int)row[21];
                        if (!ids.Contains(id)) {
                            ids.Add(id);
                        }
                    }
                }
                return ids;
            }
            return null;
        }
    }
    /// <summary>
    /// Lookups for one catalogue product: files, registry keys, version, licence and purchase
    /// links. The catalogue is read from the registry at each lookup, so later imports are seen.
    /// </summary>
    internal static class Product
    {
        /// <summary>
        /// Pairs a completion percentage with message text for a progress report.
        /// </summary>
        public class ReportFormat
        {
            public int Percent { get; set; }

            public string Msg { get; set; }
        }

        /// <summary>
        /// Products whose scripts, images and registry subkeys live in the CADtools locations
        /// instead of the library ones. GetRegistryPath and GetFilePath branch on membership in
        /// this list.
        /// </summary>
        private static readonly List<int> appProductIds;

        /// <summary>
        /// Machine-wide bundle folder, checked first for a library product's file.
        /// </summary>
        private static readonly string productBundlePath;

        /// <summary>
        /// Per-user library folder, used when the bundle folder has no copy of the file.
        /// </summary>
        private static readonly string productBasePath;

        /// <summary>
        /// Per-user folder that holds the files of the products in appProductIds.
        /// </summary>
        private static readonly string appBasePath;

        /// <summary>
        /// Re-reads the registry on every access, so each lookup sees the current catalogue.
        /// GetLibrary's null passes straight through.
        /// </summary>
        private static List<object> library => MyLibrary.GetLibrary();

        /// <summary>
        /// Builds the folder paths once, from CommonApplicationData and USERPROFILE. A later change
        /// to either is not seen by this class.
        /// </summary>
        static Product()
        {
            string commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string userProfile = Environment.GetEnvironmentVariable("USERPROFILE");
            appProductIds = new List<int>
            {
                900,
                910,
                912,
                915,
                6226,
                8742
            };
            productBundlePath = Path.Combine(commonAppDataPath, "Autodesk", "ApplicationPlugins", "TorvaNex.bundle", "Contents", "Library");
            productBasePath = Path.Combine(userProfile, "AppData", "Roaming", "Seldavia", "TorvaNex", "Library");
            appBasePath = Path.Combine(userProfile, "AppData", "Roaming", "Seldavia", "TorvaNex", "CADtools");
        }

        /// <summary>
        /// Returns field 21 of the first row whose field 24 equals the name case-insensitively
        /// (ToLower on both sides), or 0 when no row matches. Example: "stair kit" finds a row
        /// named "Stair Kit".
        /// </summary>
        public static int GetId(string productName)
        {
            List<object> row = library.FirstOrDefault(item => item is List<object> candidate && candidate[24].ToString().ToLower() == productName.ToLower()) as List<object>;
            if (row != null && row.Any()) {
                return (int)row[21];
            }
            return 0;
        }

        /// <summary>
        /// Returns the first whole catalogue row for the id whose fields 14 and 20 are not the text
        /// ALL, or null. The result is a row, not a list of categories.
        /// </summary>
        public static List<object> GetCategories(int productId)
        {
            return library.FirstOrDefault(item => item is List<object> row && row[21] is int id && id == productId && row[14].ToString() != "ALL" && row[20].ToString() != "ALL") as List<object>;
        }

        /// <summary>
        /// Takes the last field of that row as the name. That is field 24 when the row has 25
        /// fields.
        /// </summary>
        public static string GetName(int productId)
        {
            List<object> categories = GetCategories(productId);
            if (categories != null && categories.Any()) {
                return categories.Last().ToString();
            }
            return null;
        }

        /// <summary>
        /// Returns a subkey path only when a direct child named exactly by the id exists under the
        /// user's key, or under its CADtools child for app products; otherwise it returns null. The
        /// match is exact text, so id 915 does not match a subkey named 0915.
        /// </summary>
        public static string GetRegistryPath(int productId)
        {
            string keyName = productId.ToString();
            if (!appProductIds.Contains(productId)) {
                using (RegistryKey libraryKey = Registry.CurrentUser.OpenSubKey("Software\\Seldavia\\TorvaNex")) {
                    if (libraryKey != null) {
                        foreach (string name in libraryKey.GetSubKeyNames()) {
                            if (name == keyName) {
                                return "Software\\Seldavia\\TorvaNex\\" + keyName;
                            }
                        }
                    }
                }
            } else {
                using (RegistryKey cadtoolsKey = Registry.CurrentUser.OpenSubKey("Software\\Seldavia\\TorvaNex\\CADtools")) {
                    if (cadtoolsKey != null) {
                        foreach (string name in cadtoolsKey.GetSubKeyNames()) {
                            if (name == keyName) {
                                return "Software\\Seldavia\\TorvaNex\\CADtools\\" + keyName;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the file name from the type: VLX gives ac&lt;id&gt;.VLX, plan gives
        /// plan&lt;id&gt;.jpg and elev gives elev&lt;id&gt;.jpg. Any other type leaves the name
        /// empty, so only a folder path comes back. App products always resolve to the CADtools
        /// folder without checking the file. Other products prefer an existing bundle copy and
        /// otherwise get the per-user path, even when that file does not exist.
        /// </summary>
        public static string GetFilePath(int productId, string type)
        {
            string fileName = string.Empty;
            switch (type) {
                case "VLX":
                    fileName = "ac" + productId + ".VLX";
                    break;
                case "plan":
                    fileName = "plan" + productId + ".jpg";
                    break;
                case "elev":
                    fileName = "elev" + productId + ".jpg";
                    break;
            }
            if (appProductIds.Contains(productId)) {
                return Path.Combine(appBasePath, fileName);
            }
            string bundleFilePath = Path.Combine(productBundlePath, fileName);
            if (File.Exists(bundleFilePath)) {
                return bundleFilePath;
            }
            // Example: id 171 with type VLX and no bundle copy gives ac171.VLX in the per-user
            // Library folder.
            return Path.Combine(productBasePath, fileName);
        }

        /// <summary>
        /// Loads the product's script and checks the version it reports against the one stored in
        /// the registry. A missing file or a failed load gives false, a first run records the
        /// script's version and gives true, and a script that CompareVersions ranks below the
        /// stored version gives false.
        /// </summary>
        public static bool IsUpToDate(int productId)
        {
            string filePath = GetFilePath(productId, "VLX");
            if (!File.Exists(filePath)) {
                return false;
            }
            if (!LispBridge.Load(filePath)) {
                return false;
            }
            // The text of regprod's result, called with these arguments, is taken as the script
            // version; a null result stays null.
            string scriptVersion = LispBridge.InvokeLispFunction("regprod", "localkey155454", 1)?.ToString();
            string registryPath = GetRegistryPath(productId);
            if (string.IsNullOrEmpty(registryPath)) {
                object reg = RegistryUtil.GetReg(registryPath, "license_key");
                object reg2 = RegistryUtil.GetReg(registryPath, "resources");
                object reg3 = RegistryUtil.GetReg(registryPath, "user_lk");
                object reg4 = RegistryUtil.GetReg(registryPath, "ser_version");
                LispBridge.InvokeLispFunction("regprod", "localkey155454", 0);
                RegistryUtil.SetReg(registryPath, "license_key", reg);
                RegistryUtil.SetReg(registryPath, "resources", reg2);
                RegistryUtil.SetReg(registryPath, "user_lk", reg3);
                RegistryUtil.SetReg(registryPath, "ser_version", reg4);
                return true;
            }
            // The cast needs the stored value to be text.
            string storedVersion = (string)RegistryUtil.GetReg(registryPath, "ser_version");
            // No version stored yet: the script's version becomes the reference, so the product
            // counts as current.
            if (string.IsNullOrEmpty(storedVersion)) {
                RegistryUtil.SetReg(registryPath, "ser_version", scriptVersion);
                return true;
            }
            if (ToolKit.CompareVersions(scriptVersion, storedVersion) < 0) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes every file in both library folders whose name is a prefix without digits, the id
        /// and a dot, which covers the script and both images and no other product's files. It
        /// returns false on the first failure, such as a missing folder or a locked file, and files
        /// already deleted stay deleted.
        /// </summary>
        public static bool Delete(int productId)
        {
            try {
                // Example: id 171 matches ac171.VLX and plan171.jpg. It does not match ac1710.VLX,
                // because a dot must follow the id, nor x2171.jpg, because \D* allows no digit
                // before the id.
                string pattern = "^\\D*" + productId + "\\.";
                string[] files = Directory.GetFiles(productBundlePath);
                foreach (string file in files) {
                    if (System.Text.RegularExpressions.Regex.IsMatch(Path.GetFileName(file), pattern)) {
                        File.Delete(file);
                    }
                }
                files = Directory.GetFiles(productBasePath);
                foreach (string file in files) {
                    if (System.Text.RegularExpressions.Regex.IsMatch(Path.GetFileName(file), pattern)) {
                        File.Delete(file);
                    }
                }
                return true;
            } catch (System.Exception) {
                return false;
            }
        }

        /// <summary>
        /// Does the same load and regprod call as IsUpToDate but returns the reported version text.
        /// It returns null when the script file is missing or does not load.
        /// </summary>
        public static string GetVersion(int productId)
        {
            string filePath = GetFilePath(productId, "VLX");
            if (!File.Exists(filePath)) {
                return null;
            }
            if (!LispBridge.Load(filePath)) {
                return null;
            }
            return LispBridge.InvokeLispFunction("regprod", "localkey155454", 1)?.ToString();
        }

        /// <summary>
        /// Returns the stored license_key only when user_lk, run through EncryptUtil.Kaysar with
        /// the negated id, equals act_email followed by that key; otherwise it returns null. A
        /// missing user_lk is decoded as empty text, and an empty or missing act_email always gives
        /// null. Example: email E and key K must decode to E followed by K.
        /// </summary>
        public static string GetLicensekey(int productId)
        {
            string registryPath = GetRegistryPath(productId);
            if (string.IsNullOrEmpty(registryPath)) {
                return null;
            }
            string reg = (string)RegistryUtil.GetReg(registryPath, "license_key");
            string encryptText = (string)RegistryUtil.GetReg(registryPath, "user_lk", isHKCU: true);
            string decoded = EncryptUtil.Kaysar(encryptText ?? "", -productId);
            string reg2 = (string)RegistryUtil.GetReg("Software\\Seldavia\\TorvaNex", "act_email");
            if (!string.IsNullOrEmpty(reg2) && decoded == reg2 + reg) {
                return reg;
            }
            return null;
        }

        /// <summary>
        /// Returns the resources value as a list of strings, or null when the product has no subkey
        /// or the value is not a list.
        /// </summary>
        public static List<string> GetResources(int productId)
        {
            try {
                string registryPath = GetRegistryPath(productId);
                if (registryPath != null) {
                    object resources = RegistryUtil.GetReg(registryPath, "resources");
                    if (resources != null && resources is List<object> resourcesList) {
                        // Cast<string> runs lazily inside ToList, so a non-text item throws there.
                        // Only AutoCAD runtime exceptions are caught, so that cast error reaches
                        // the caller.
                        return resourcesList.Cast<string>().ToList();
                    }
                }
            } catch (Autodesk.AutoCAD.Runtime.Exception) {
                return null;
            }
            return null;
        }

        /// <summary>
        /// Turns the product name into a page slug by replacing dots and spaces with hyphens, e.g.
        /// "Stair Kit 2.0" becomes "Stair-Kit-2-0". It then shows the choice dialog modally. Result
        /// 1 opens the product page, result 2 opens the subscription page and any other result does
        /// nothing. A browser start failure is reported in a message box.
        /// </summary>
        public static void BuySubscribe(int prodid)
        {
            string name = GetName(prodid);
            string text = name.Replace('.', '-').Replace(' ', '-');
            string text2 = "https://www.cadshop.example/product/" + text;
            BuySubscribeForm buySubscribeForm = new BuySubscribeForm();
            buySubscribeForm.ShowDialog();
            switch (buySubscribeForm.OutRes) {
                case 1:
                    try {
                        Process.Start(text2);
                    } catch (System.Exception ex) {
                        MessageBox.Show("Unable to open the web browser: " + ex.Message);
                    }
                    break;
                case 2:
                    try {
                        Process.Start("https://www.cadshop.example/subscribe-now/");
                    } catch (System.Exception ex2) {
                        MessageBox.Show("Unable to open the web browser: " + ex2.Message);
                    }
                    break;
            }
        }
    }
    internal static class User
    {
        /// <summary>
        /// Basic, Free and Trial keys pass at once. A Subscription key passes only when the
        /// product's own user subkey exists and product 915's checked key is 20 characters long and
        /// is none of Silver, Golden or Platinum. Any other key, or no key, fails.
        /// </summary>
        public static bool IsLicensed(int prodid)
        {
            string licensekey = Product.GetLicensekey(prodid);
            if (string.IsNullOrEmpty(licensekey)) {
                return false;
            }
            if (licensekey == "Basic" || licensekey == "Free" || licensekey == "Trial") {
                return true;
            }
            if (licensekey == "Subscription") {
                string name = $"Software\\Seldavia\\TorvaNex\\{prodid}";
                if ((object)Registry.CurrentUser.OpenSubKey(name) != null) {
                    string licensekey2 = Product.GetLicensekey(915);
                    if (!string.IsNullOrEmpty(licensekey2) && licensekey2 != "Silver" && licensekey2 != "Golden" && licensekey2 != "Platinum" && licensekey2.Length == 20) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns act_user and seeds it with two underscores on first use. A value that is not a
        /// string comes back as null through the as cast.
        /// </summary>
        public static string GetName()
        {
            object user = RegistryUtil.GetReg("Software\\Seldavia\\TorvaNex", "act_user");
            if (user == null) {
                RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "act_user", "__");
                return "__";
            }
            return user as string;
        }
    }
}
/// <summary>
/// Queues an AutoLISP load of a script under the per-user TorvaNex folder. Each failure path
/// returns the text "Load Failed".
/// </summary>
public class LispLoader
{
    /// <summary>
    /// Builds the path under the roaming profile and requires both the file and an active document
    /// before sending a load expression. SendStringToExecute only queues the text for the command
    /// line, so "Loaded Successfully" means the load was queued, not that the script ran without
    /// error.
    /// </summary>
    private string Load(string subdirectory, string fileName)
    {
        string userProfile = Environment.GetEnvironmentVariable("USERPROFILE");
        if (string.IsNullOrEmpty(userProfile)) {
            return "Load Failed";
        }

        string filePath = Path.Combine(userProfile, "AppData", "Roaming", "Seldavia", "TorvaNex", subdirectory, fileName);
        if (!File.Exists(filePath)) {
            return "Load Failed";
        }

        Document mdiActiveDocument = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
        if (mdiActiveDocument == null) {
            return "Load Failed";
        }

        try {
            // Backslashes are doubled because AutoLISP treats a single backslash in a string as an
            // escape. The trailing space ends the input the way Enter would.
            string command = "(load \"" + filePath.Replace("\\", "\\\\") + "\") ";
            mdiActiveDocument.SendStringToExecute(command, true, false, false);
            return "Loaded Successfully";
        } catch (Autodesk.AutoCAD.Runtime.Exception) {
            return "Load Failed";
        }
    }

    public string LoadLibraryTools(string fileName)
    {
        return Load("Library", fileName);
    }

    public string LoadCADTools(string fileName)
    {
        return Load("CADtools", fileName);
    }
}
namespace TorvaNex
{
    /// <summary>
    /// Record stored by LiteDbService. BsonId(true) lets LiteDB assign an increasing integer id on
    /// insert, which is why the setter is private.
    /// </summary>
    public class MyEntity
    {
        [BsonId(true)]
        public int Id { get; private set; }

        public Dictionary<string, object> Fields { get; set; }

        public MyEntity()
        {
            Fields = new Dictionary<string, object>();
        }
    }
}
public class LiteDbCommands
{
    /// <summary>
    /// Prompts for name and value pairs until the user types done (in any letter case) or cancels a
    /// prompt, then inserts one record. The pairs entered before a cancel are still saved, and a
    /// record with no fields is inserted too. Reusing a field name overwrites its earlier value.
    /// </summary>
    [CommandMethod("InsertDataWithDynamicFields")]
    public void InsertDataWithDynamicFieldsCommand()
    {
        Autodesk.AutoCAD.EditorInput.Editor editor = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
        MyEntity myEntity = new MyEntity();
        while (true) {
            PromptResult fieldNameResult = editor.GetString("\nEnter Field Name (or type 'done' to finish): ");
            if (fieldNameResult.Status != PromptStatus.OK || fieldNameResult.StringResult.ToLower() == "done") {
                break;
            }
            string fieldName = fieldNameResult.StringResult;
            PromptResult valueResult = editor.GetString("\nEnter Value for " + fieldName + ": ");
            if (valueResult.Status != PromptStatus.OK) {
                break;
            }
            myEntity.Fields[fieldName] = valueResult.StringResult;
        }
        LiteDbService liteDbService = new LiteDbService();
        liteDbService.InsertData(myEntity);
        editor.WriteMessage("\nData with dynamic fields inserted successfully.");
    }

    /// <summary>
    /// Prints every stored record with its id and then its fields; values are printed through
    /// string interpolation.
    /// </summary>
    [CommandMethod("RetrieveDataWithDynamicFields")]
    public void RetrieveDataWithDynamicFieldsCommand()
    {
        LiteDbService liteDbService = new LiteDbService();
        List<MyEntity> allData = liteDbService.GetAllData();
        Autodesk.AutoCAD.EditorInput.Editor editor = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
        editor.WriteMessage("\nRetrieved data:");
        foreach (MyEntity item in allData) {
            editor.WriteMessage($"\nID: {item.Id}");
            foreach (KeyValuePair<string, object> field in item.Fields) {
                editor.WriteMessage($"\n  {field.Key}: {field.Value}");
            }
        }
    }
}
/// <summary>
/// Opens the database file for each call and disposes it afterwards. Shared connection mode lets
/// more than one process open the same file.
/// </summary>
public class LiteDbService
{
    private readonly string _connectionString;

    /// <summary>
    /// Creates the folder when it is missing; LiteDB creates the file itself on first open.
    /// </summary>
    public LiteDbService()
    {
        string userProfile = Environment.GetEnvironmentVariable("USERPROFILE");
        string folder = Path.Combine(userProfile, "AppData", "Roaming", "Seldavia", "TorvaNex", "CADtools");
        if (!Directory.Exists(folder)) {
            Directory.CreateDirectory(folder);
        }
        string databasePath = Path.Combine(folder, "MyDatabase.db");
        _connectionString = "Filename=" + databasePath + "; Connection=shared;";
    }

    public void InsertData(MyEntity entity)
    {
        using (LiteDatabase liteDatabase = new LiteDatabase(_connectionString)) {
            ILiteCollection<MyEntity> liteCollection = liteDatabase.GetCollection<MyEntity>("MyEntities");
            liteCollection.Insert(entity);
        }
    }

    public List<MyEntity> GetAllData()
    {
        using (LiteDatabase liteDatabase = new LiteDatabase(_connectionString)) {
            ILiteCollection<MyEntity> liteCollection = liteDatabase.GetCollection<MyEntity>("MyEntities");
            // ToList runs inside the using block, so every record is read before the database
            // closes.
            return liteCollection.FindAll().ToList();
        }
    }
}
namespace TorvaNex
{
    public class UserInput
    {
        /// <summary>
        /// Reports how many objects were preselected and then clears the preselection. UsePickSet
        /// lets the command see that set, and with nothing preselected the status is not OK and it
        /// returns without output.
        /// </summary>
        [CommandMethod("ClearPickFirst", CommandFlags.UsePickSet | CommandFlags.Redraw)]
        public static void ClearPickFirst()
        {
            Document mdiActiveDocument = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor editor = mdiActiveDocument.Editor;
            try {
                PromptSelectionResult selectionResult = editor.SelectImplied();
                if (selectionResult.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK) {
                    return;
                }
                ObjectId[] objectIds = selectionResult.Value.GetObjectIds();
                editor.WriteMessage("Pick first has " + objectIds.Length + " entities");
                editor.SetImpliedSelection(new ObjectId[0]);
            } catch (System.Exception ex) {
                editor.WriteMessage(ex.Message);
            }
        }

        /// <summary>
        /// AutoLISP function that takes a prompt, slash-separated keywords and a suffix. It returns
        /// a selection set, the typed keyword as text, or nil. Example: arguments "\nPick ",
        /// "Edit/Copy" and ": " give the prompt \nPick [Edit/Copy]: and accept either keyword.
        /// Empty arguments fall back to a default prompt and to no keywords.
        /// </summary>
        [LispFunction("SelectObjectsOrChoose")]
        public static ResultBuffer SelectObjectsOrChoose(ResultBuffer options)
        {
            Editor editor = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptSelectionResult selectionResult = null;
            if (options == null) {
                editor.WriteMessage("\nError: No arguments provided.");
                return new ResultBuffer(new TypedValue((int)LispDataType.Nil));
            }
            TypedValue[] arguments = options.AsArray();
            if (arguments.Length < 3) {
                editor.WriteMessage("\nError: Not enough arguments provided.");
                return new ResultBuffer(new TypedValue((int)LispDataType.Nil));
            }
            string prompt = arguments[0].Value?.ToString();
            string keywords = arguments[1].Value?.ToString();
            string suffix = arguments[2].Value?.ToString();
            prompt = string.IsNullOrEmpty(prompt) ? "\nSelect objects " : prompt;
            keywords = string.IsNullOrEmpty(keywords) ? "" : keywords;
            suffix = string.IsNullOrEmpty(suffix) ? "" : suffix;
            // RemoveEmptyEntries drops blanks, so "A//B" gives the keywords A and B, while the
            // bracketed text in the prompt keeps the string as given.
            string[] keywordNames = keywords.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            PromptSelectionOptions promptSelectionOptions = new PromptSelectionOptions();
            foreach (string item in keywordNames) {
                promptSelectionOptions.Keywords.Add(item);
            }
            string keywordList = keywords.Length > 0 ? "[" + keywords + "]" : "";
            promptSelectionOptions.MessageForAdding = prompt + keywordList + suffix;
            // A typed keyword raises KeywordInput while GetSelection is running; CommandHandler
            // then throws to leave the prompt and carries the keyword in the message.
            promptSelectionOptions.KeywordInput += CommandHandler;
            try {
                selectionResult = editor.GetSelection(promptSelectionOptions);
                if (selectionResult.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK) {
                    return new ResultBuffer(new TypedValue((int)LispDataType.SelectionSet, selectionResult.Value));
                }
            } catch (System.Exception ex) {
                // An AutoCAD exception with status Ok is the one CommandHandler throws, so its
                // message is returned as the keyword. Other AutoCAD errors give nil, and other
                // exceptions reach the final nil return.
                if (ex is Autodesk.AutoCAD.Runtime.Exception acadException) {
                    if (acadException.ErrorStatus == ErrorStatus.Ok) {
                        editor.Regen();
                        return new ResultBuffer(new TypedValue((int)LispDataType.Text, ex.Message));
                    }
                    return new ResultBuffer(new TypedValue((int)LispDataType.Nil));
                }
            }
            promptSelectionOptions.KeywordInput -= CommandHandler;
            return new ResultBuffer(new TypedValue((int)LispDataType.Nil));
        }

        /// <summary>
        /// Throws an exception whose status is Ok and whose message is the typed keyword. Throwing
        /// ends GetSelection, and SelectObjectsOrChoose tells this case apart from real errors by
        /// that status.
        /// </summary>
        internal static void CommandHandler(object sender, SelectionTextInputEventArgs e)
        {
            throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.Ok, e.Input);
        }
    }
    public class Sql
    {
        private readonly HttpClient httpClient;

        public Sql()
        {
            httpClient = new HttpClient();
        }

        /// <summary>
        /// Posts the text as a form-encoded body. With isAsync it streams the reply and reports the
        /// fraction read, e.g. 8192 of 16384 bytes gives 0.5. Otherwise it blocks on the shared
        /// client. A success status returns the body text, any other status returns "status=200",
        /// and any exception returns "status=340".
        /// </summary>
        public async Task<string> Post(string url, string sql, bool isAsync, IProgress<double> progress = null)
        {
            HttpClient client = new HttpClient();
            try {
                StringContent content = new StringContent(sql, Encoding.UTF8, "application/x-www-form-urlencoded");
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url) {
                    Content = content
                };
                if (isAsync) {
                    HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, System.Threading.CancellationToken.None);
                    if (response.IsSuccessStatusCode) {
                        // -1 stands for a reply without a length, for example a chunked one, and
                        // then no progress is reported.
                        long totalBytes = response.Content.Headers.ContentLength ?? -1;
                        long totalBytesRead = 0L;
                        MemoryStream body = new MemoryStream();
                        using (Stream stream = await response.Content.ReadAsStreamAsync()) {
                            byte[] buffer = new byte[8192];
                            int bytesRead;
                            while ((bytesRead = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0) {
                                totalBytesRead += bytesRead;
                                body.Write(buffer, 0, bytesRead);
                                if (totalBytes != -1 && progress != null) {
                                    progress.Report((double)totalBytesRead / totalBytes);
                                }
                            }
                        }
                        // The stream can be read only once, so the body text is decoded from the
                        // bytes kept while reporting progress.
                        return Encoding.UTF8.GetString(body.ToArray());
                    }
                } else {
                    // .Result blocks the calling thread until the reply has arrived.
                    HttpResponseMessage response = httpClient.PostAsync(url, content).Result;
                    if (response.IsSuccessStatusCode) {
                        return response.Content.ReadAsStringAsync().Result;
                    }
                }
            } catch (System.Exception) {
                return "status=340";
            }
            return "status=200";
        }
    }
    public class TestCodeLine
    {
        /// <summary>
        /// Prints each resource stored for product 171, or a not-found message when there are none.
        /// Errors thrown during the lookup are written to the command line. The AC900 object is
        /// created with these arguments before the lookup.
        /// </summary>
        [LispFunction("TestCode")]
        public void TestCode(ResultBuffer args)
        {
            Document mdiActiveDocument = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor editor = mdiActiveDocument.Editor;
            AC900 auth = new AC900("localkey155454", 915);
            try {
                List<string> resources = Product.GetResources(171);
                if (resources != null) {
                    foreach (string item in resources) {
                        editor.WriteMessage("\nResource: " + item);
                    }
                } else {
                    editor.WriteMessage("\nNo resources found for the given product ID.");
                }
            } catch (System.Exception ex) {
                editor.WriteMessage("\nError: " + ex.Message);
            }
        }
    }
}
namespace TorvaNex.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // This class was auto-generated by the StronglyTypedResourceBuilder
    // class via a tool like ResGen or Visual Studio.
    // To add or remove a member, edit your .ResX file then rerun ResGen
    // with the /str option, or rebuild your VS project.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        /// <summary>
        /// Created on first access to ResourceManager and reused after that.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Null means lookups use the current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded .resources name in this assembly; a
                    // mismatch surfaces only when a lookup fails.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TorvaNex.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap android_icon_72x72 {
            get {
                // GetObject returns null for an unknown name, so the property then returns null; a
                // value that is not a bitmap fails the cast.
                object obj = ResourceManager.GetObject("android-icon-72x72", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap sld171 {
            get {
                object obj = ResourceManager.GetObject("sld171", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Update {
            get {
                object obj = ResourceManager.GetObject("Update", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
