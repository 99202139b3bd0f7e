/*
 * The tests drive the library dialog, opened by loadLibraryForm, and the blocks palette, opened by
 * loadBlocksLibraryPalette, inside the host while a LibraryServer runs. Session.Run takes the
 * typed LISP calls, a setup that fills registry values or imports the sample library, and a
 * driver. Each driver receives forms, acts by their type (buy dialog, status form, message box,
 * library dialog) and prints lines that the test then asserts on. Static fields carry a driver's
 * state between its calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using TorvaNex.AuthPlgs;
using TorvaNex.AuxPlgs;
using TorvaNex.FormPlgs;
using Xunit;
using static TorvaNex.Tests.Ui;

namespace TorvaNex.Tests
{
    /// <summary>The library dialog and the blocks palette, driven in the host with the server running.</summary>
    public class LibraryTests : IDisposable
    {
        /// <summary>
        /// Registry path of the plug-in's values that the tests set and read: Plgs, act_email, and
        /// per-product subkeys holding resources.
        /// </summary>
        private const string Key = "Software\\Seldavia\\TorvaNex";
        /// <summary>
        /// The key passed here is the one the server accepts; "wrong" is refused with "Invalid or
        /// unauthorized access.".
        /// </summary>
        private const string Open = "(loadLibraryForm \"localkey155454\")\n";
        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so each test gets
        /// its own server on its own port.
        /// </summary>
        private readonly LibraryServer server = new LibraryServer();

        public void Dispose() => server.Dispose();

        private static AC900 State(Form form) => ((LibraryForm)form)._ac900;

        /// <summary>The results the host printed: the lines that are a number or a text.</summary>
        private static string[] Results(string output) => output.Split('\n').Where(l => l.Length > 0 && (char.IsDigit(l[0]) || l[0] == '"')).ToArray();

        /// <summary>
        /// The five lists run from top category down to product; Lists prints each level's items
        /// joined by commas, with levels separated by " / ".
        /// </summary>
        private static readonly string[] Levels = { "Lst1", "Lst2", "Lst3", "Lst4", "Lst5" };

        private static void Lists(Form form) => Console.WriteLine("lists " + string.Join(" / ", Levels.Select(l => Items(form, l))));

        /// <summary>
        /// The private KeyDown handler is called directly with Return, as if Enter had been pressed
        /// in the box; the sender is null.
        /// </summary>
        private static void Search(Form form, string text)
        {
            Get<TextBox>(form, "TxtSearchBox").Text = text;
            Call(form, "TxtSearchBox_KeyDown", null, new KeyEventArgs(Keys.Return));
        }

        /// <summary>
        /// On the empty-library status form the driver clicks Syncweb. On the dialog it prints the
        /// lists, the Plgs value ("removed" once it is gone) and the stored product ids, then
        /// cancels.
        /// </summary>
        private static async Task SyncThenCancel(Form form)
        {
            if (form is LibraryStatus) {
                Console.WriteLine("empty library offered");
                Click(form, "Syncweb");
            }
            if (form is PlgsStatus) Console.WriteLine("add-ons shown");
            if (!(form is LibraryForm)) return;
            Lists(form);
            Console.WriteLine("Plgs " + (RegistryUtil.GetReg(Key, "Plgs") ?? "removed") + ", library " + string.Join(" ", MyLibrary.GetProductIds()));
            Click(form, "Cancel");
        }

        [Fact]
        public void AnEmptyLibraryIsImportedThenShown()
        {
            string output = Session.Run(Open, drive: SyncThenCancel);
            Assert.Contains("lists Doors,Windows / Interior Doors,Exterior Doors / Hinged / Shaker / Panel Door", output);
            // The last echoed result is the call's return value, expected to be 0 after Cancel.
            Assert.Equal("0", Results(output).Last());
        }

        /// <summary>
        /// The Plgs value lists add-on products 172 and 175; they are expected to be imported
        /// before the dialog shows, and the value deleted.
        /// </summary>
        private static void AddOns() => RegistryUtil.SetReg(Key, "Plgs", "172 175");

        private static void ImportWithAddOns()
        {
            LibraryServer.Import();
            AddOns();
        }

        [Fact]
        public void WaitingAddOnsAreImportedFirstAndShown()
        {
            // The first run has the library already imported, the second does not; in both the
            // add-ons are expected to make the library 171 to 175 without the empty-library offer.
            foreach (Action setup in new Action[] { ImportWithAddOns, AddOns }) {
                string output = Session.Run(Open, setup, SyncThenCancel);
                Assert.Contains("add-ons shown\nlists Doors,Windows / Interior Doors,Exterior Doors / Hinged,Sliding / Shaker / Panel Door\nPlgs removed, library 171 172 173 174 175", output);
                Assert.DoesNotContain("empty library offered", output);
            }
        }

        private static async Task BrowseSearchAndView(Form form)
        {
            // Any other form here is the message box raised by a search with no match, so its text
            // is printed and it is closed.
            if (!(form is LibraryForm)) {
                Console.WriteLine("message " + Message(form));
                form.Close();
                return;
            }
            // Index 1 of the top list is Windows; each lower list is expected to show the items
            // under the first entry of the one above.
            Get<ListBox>(form, "Lst1").SelectedIndex = 1;
            Lists(form);
            Search(form, "portal");
            Console.WriteLine("found " + Get<ListBox>(form, "Lst5").SelectedItem + " under " + Get<ListBox>(form, "Lst2").SelectedItem);
            // The sofa search finds nothing, so its message box reaches this driver as another
            // form, in the branch above.
            Search(form, "sofa");
            Get<ListBox>(form, "Lst1").SelectedIndex = 0;
            Get<ListBox>(form, "Lst2").SelectedIndex = 0;
            // The view buttons that are enabled are printed; the expected "Plan,Elev" are the two
            // views with images for the chosen product.
            Console.WriteLine("views " + string.Join(",", new[] { "Plan", "Elev", "Side", "Back", "Sec", "Td" }.Where(v => Get<RadioButton>(form, v).Enabled)));
            PictureBox image = Get<PictureBox>(form, "MainImage");
            await Until(() => image.Image != null);
            Get<RadioButton>(form, "Elev").Checked = true;
            // Checking Elev is expected to download elev171.jpg into AppFilePath before the image
            // appears.
            await Until(() => File.Exists(State(form).AppFilePath + "elev171.jpg"));
            await Until(() => image.Image != null);
            Console.WriteLine("images " + File.Exists(State(form).AppFilePath + "plan171.jpg"));
            // Back to the plan view, whose image is now on disk; then the only product deselected.
            Image elevation = image.Image;
            Get<RadioButton>(form, "Plan").Checked = true;
            await Until(() => image.Image != elevation);
            ListBox products = Get<ListBox>(form, "Lst5");
            products.SetSelected(products.SelectedIndex, false);
            // OutRes is expected to stay 171 after the deselection.
            Console.WriteLine("deselected, product " + ((LibraryForm)form).OutRes);
            // The dialog does not wait for its image downloads, whose progress would reach it closed.
            await Task.Delay(500);
            Click(form, "Cancel");
        }

        /// <summary>Controls touched from another thread than their own throw, as under a debugger.</summary>
        private static void ImportAndCheckThreads()
        {
            Control.CheckForIllegalCrossThreadCalls = true;
            LibraryServer.Import();
        }

        [Fact]
        public void ListsSearchAndViewsFollowTheChoice()
        {
            string output = Session.Run(Open, ImportAndCheckThreads, BrowseSearchAndView);
            Assert.Contains("lists Doors,Windows / Casement Windows / Side Hung / Traditional / Cottage Casement", output);
            Assert.Contains("found Entrance Portal under Exterior Doors", output);
            Assert.Contains("message No items match your search.", output);
            Assert.Contains("views Plan,Elev", output);
            Assert.Contains("images True\ndeselected, product 171", output);
        }

        /// <summary>
        /// These are static so that they survive between the driver's calls in one session; shown
        /// counts the showings of the dialog.
        /// </summary>
        private static int shown;
        private static bool offered;

        /// <summary>Each showing of the dialog ends with the next button; RUN first meets the buy dialog.</summary>
        private static async Task EndWithEachButton(Form form)
        {
            if (form is BuySubscribeForm) {
                offered = true;
                Click(form, "Cancel");
            }
            if (!(form is LibraryForm)) return;
            // The six Open calls of the test line up in order with these six buttons.
            string button = new[] { "Accept", "Drawtag", "Drawtable", "Login", "Logout", "Cancel" }[shown++];
            // The unit and top-list index are printed before acting, to show that the choices of
            // the previous showing come back: Cm set at Accept, index 1 set at Drawtable.
            Console.WriteLine(button + ": " + new[] { "Meter", "Cm", "MM", "Inch" }.First(u => Get<RadioButton>(form, u).Checked) + " " + Get<ListBox>(form, "Lst1").SelectedIndex);
            if (button == "Accept") {
                Click(form, "Accept");
                // Accept is expected to open the buy dialog, which this driver cancels by the
                // branch above; the wait lasts until only the library dialog is still open.
                await Until(() => offered && Application.OpenForms.Count == 1);
                Console.WriteLine("offered, still open " + form.Visible);
                Get<RadioButton>(form, "Cm").Checked = true;
                // That showing then ends with Qtf instead, so that Accept's own result is not
                // returned.
                button = "Qtf";
            }
            if (button == "Drawtag") Get<CheckBox>(form, "Sa").Checked = true;
            if (button == "Drawtable") Get<ListBox>(form, "Lst1").SelectedIndex = 1;
            Click(form, button);
            Console.WriteLine("ids " + string.Join(" ", State(form).ProductIds ?? new List<int>()));
            // After Logout the chosen unit is read back from the UNIT_XR xrecord in the drawing's
            // named objects dictionary.
            if (button == "Logout") {
                Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
                Transaction tr = db.TransactionManager.StartTransaction();
                Xrecord record = (Xrecord)tr.GetObject(((DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead)).GetAt("UNIT_XR"), OpenMode.ForRead);
                Console.WriteLine("UNIT_XR " + record.Data.AsArray()[0].Value + ", act_email " + (RegistryUtil.GetReg(Key, "act_email") ?? "removed"));
            }
        }

        private static void ImportForAnAccount()
        {
            // An account email is stored before the import so that Logout can be seen removing it.
            RegistryUtil.SetReg(Key, "act_email", "user@example.com");
            LibraryServer.Import();
        }

        [Fact]
        public void EachButtonGivesItsResultAndTheChoicesComeBack()
        {
            string output = Session.Run(string.Concat(Enumerable.Repeat(Open, 6)) + "(loadLibraryForm \"wrong\")\n", ImportForAnAccount, EndWithEachButton);
            Assert.Contains("Accept: Meter 0\noffered, still open True", output);
            Assert.Contains("Drawtag: Cm 0\nids 171\n", output);
            Assert.Contains("Drawtable: Cm 0\nids 174\n", output);
            Assert.Contains("Login: Cm 1\n", output);
            Assert.Contains("UNIT_XR Cm, act_email removed", output);
            // These are the returned values in call order: Qtf, Drawtag, Drawtable, Login, Logout,
            // Cancel, and the refused key.
            Assert.Equal(new[] { "11", "12", "13", "14", "0", "0", "\"Invalid or unauthorized access.\"" }, Results(output));
        }

        private static async Task SyncDrawingRemoveAndSyncWeb(Form form)
        {
            if (form is BuySubscribeForm) {
                Console.WriteLine("buy or subscribe offered");
                offered = true;
                Click(form, "Cancel");
            }
            if (!(form is LibraryForm)) return;
            // Syncdwg is expected to add Sliding beside Hinged, and Remove to take Hinged away.
            Click(form, "Syncdwg");
            await Until(() => Items(form, "Lst3") == "Hinged,Sliding");
            Lists(form);
            Click(form, "Remove");
            await Until(() => Items(form, "Lst3") == "Sliding");
            Lists(form);
            // The server is told to add product 176 for app 915, so that Syncweb brings in the
            // Furniture category.
            await new Sql().Post(Environment.GetEnvironmentVariable("TORVANEX_SERVER") + "add", "email=&appid=915&ids=176", true);
            Click(form, "Syncweb");
            await Until(() => Items(form, "Lst1") == "Doors,Windows,Furniture");
            Search(form, "barn");
            // Each list is expected to show the barn product's path selected from the top level
            // down.
            Console.WriteLine("found " + string.Join(" / ", Levels.Select(l => Get<ListBox>(form, l).SelectedItem)));
            Click(form, "Accept");
            await Until(() => offered);
            Click(form, "Cancel");
        }

        [Fact]
        public void SyncDrawingRemoveAndSyncWebRefillTheLists()
        {
            string output = Session.Run(Open, LibraryServer.Import, SyncDrawingRemoveAndSyncWeb);
            Assert.Contains("lists Doors,Windows / Interior Doors,Exterior Doors / Hinged,Sliding / Shaker / Panel Door", output);
            Assert.Contains("lists Doors,Windows / Interior Doors,Exterior Doors / Sliding / Modern / Barn Slider", output);
            Assert.Contains("found Doors / Interior Doors / Sliding / Modern / Barn Slider\nbuy or subscribe offered", output);
            Assert.Equal("0", Results(output).Last());
        }

        private static async Task ClickTheUpdateIcon(Form form)
        {
            if (!(form is LibraryForm)) return;
            AC900 state = State(form);
            // Lst5iu holds the products whose files need updating; 171 is expected there because
            // its script is not yet on disk.
            Console.WriteLine("outdated " + string.Join(" ", state.Lst5iu));
            ListBox list = Get<ListBox>(form, "Lst5");
            Rectangle item = list.GetItemRectangle(0);
            // The click lands 10 pixels from the right edge at the middle of the first item's row,
            // e.g. y = 10 for an item at top 0 with height 20.
            Call(form, "Update_Click", list, new MouseEventArgs(MouseButtons.Left, 1, list.ClientRectangle.Width - 10, item.Top + item.Height / 2, 0));
            await Until(() => state.Lst5iu.Count == 0);
            Console.WriteLine("updated, script " + File.Exists(state.AppFilePath + "ac171.VLX"));
            Click(form, "Cancel");
        }

        [Fact]
        public void TheUpdateIconDownloadsTheMissingScript()
        {
            string output = Session.Run(Open, LibraryServer.Import, ClickTheUpdateIcon);
            Assert.Contains("outdated 171\nupdated, script True", output);
        }

        /// <summary>
        /// The first showing of the palette inserts; every later showing cancels.
        /// </summary>
        private static int palettes;

        private static async Task InsertThenCancel(Form form)
        {
            if (!(form is BlocksLibraryForm)) return;
            if (palettes++ > 0) {
                Click(form, "Cancel");
                return;
            }
            Console.WriteLine(Get<Label>(form, "ProductTitle").Text + ": " + Items(form, "ResourceList"));
            // Index 2 is plan171.jpg in the resource order printed above.
            Get<ListBox>(form, "ResourceList").SelectedIndex = 2;
            await Until(() => Get<PictureBox>(form, "Preview").Image != null);
            Click(form, "Insert");
        }

        [Fact]
        public void TheBlocksPaletteReturnsTheChosenResource()
        {
            string call = "(loadBlocksLibraryPalette \"localkey155454\" 171)\n";
            // There are five calls: one inserts, one cancels, one lacks the product id, one has a
            // refused key, and one passes 171.0, which the host parses as a real rather than an
            // integer.
            string output = Session.Run(call + call + "(loadBlocksLibraryPalette \"localkey155454\")\n(loadBlocksLibraryPalette \"wrong\" 171)\n(loadBlocksLibraryPalette \"localkey155454\" 171.0)\n", LibraryServer.Import, InsertThenCancel);
            Assert.Contains("Panel Door: ac171.VLX,elev171.jpg,plan171.jpg", output);
            Assert.Equal(new[] { "3", "0", "\"Invalid number of arguments.\"", "\"Unauthorized access.\"", "\"Invalid Product Id.\"" }, Results(output));
        }

        private static void FailAndRemove()
        {
            string server = Environment.GetEnvironmentVariable("TORVANEX_SERVER");
            // A port found free by FreePort has nothing listening on it, so the import fails; its
            // result is expected to be 340.
            Environment.SetEnvironmentVariable("TORVANEX_SERVER", "http://127.0.0.1:" + LibraryServer.FreePort() + "/");
            AC900 ac900 = new AC900("localkey155454", 915);
            Console.WriteLine("no server " + ac900.ImportUserLibrary(915, new Progress<AC900.ReportFormat>()).Result);
            Environment.SetEnvironmentVariable("TORVANEX_SERVER", server);
            LibraryServer.Import();
            // Removing 171 is expected to return 70.
            Console.WriteLine("removed " + ac900.ImportUserLibraryAfterRemove(915, "171", new Progress<AC900.ReportFormat>()).Result);
            foreach (List<object> row in MyLibrary.GetLibrary()) {
                // The five positions of each library row are printed, and the two rows are
                // expected as 0 0 0 0 0 and 1 0 0 0 0 after the removal.
                Console.WriteLine("positions " + string.Join(" ", new[] { 3, 8, 13, 18, 23 }.Select(i => row[i])));
            }
            // plan173.jpg is stored as a resource of 173, and the dialog is expected to fail to
            // load it, leaving its status and an empty picture.
            RegistryUtil.SetReg(Key + "\\173", "resources", new[] { "plan173.jpg" });
        }

        private static async Task AwaitTheFailedImage(Form form)
        {
            if (!(form is LibraryForm)) return;
            await Until(() => Get<TextBox>(form, "Stat").Text.Contains("plan173.jpg"));
            Console.WriteLine("shown " + Get<ListBox>(form, "Lst5").SelectedItem + ", picture empty " + (Get<PictureBox>(form, "MainImage").Image == null));
            Click(form, "Cancel");
        }

        [Fact]
        public void ServerFailuresGiveAStatusAndAnEmptyPictureAndRemovalKeepsPositionsContiguous()
        {
            string output = Session.Run(Open, FailAndRemove, AwaitTheFailedImage);
            Assert.Contains("no server 340", output);
            Assert.Contains("removed 70\npositions 0 0 0 0 0\npositions 1 0 0 0 0\n", output);
            Assert.Contains("shown Entrance Portal, picture empty True", output);
        }
    }
}
