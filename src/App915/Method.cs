/*
 * Exposes two AutoLISP functions that check a fixed key argument, build an App915 around an AC900
 * instance, show a library form and return the form's integer result, or a text message on
 * failure. The App915 constructor rejects any other key, then Initialize creates the AC900 and the
 * library form that the two Load methods use. LoadLibraryDlg first imports pending add-ons behind
 * a progress window. If AC900 still has no library, it shows a status dialog, and it opens the
 * library form only once a library exists. Initialize can run again during that call, replacing
 * both objects so later steps see newly loaded data.
 */
using System;
using System.Threading.Tasks;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using TorvaNex.AuthPlgs;
using TorvaNex.FormPlgs;
using System.Windows.Forms;

namespace TorvaNex.App915
{
    public class App915
    {
        public AC900 ac900;
        /// <summary>
        /// Built from the current ac900, so Initialize always replaces it together with that field.
        /// </summary>
        public LibraryForm libraryDlg;
        /// <summary>
        /// Kept so LoadLibraryDlg can rerun Initialize with the same key after an import or a
        /// library load.
        /// </summary>
        public string Localpass;

        public App915(string localpass)
        {
            // Any other key throws before anything is created, so a constructed App915 always has
            // ac900 and libraryDlg set.
            if (localpass != "localkey155454")
            {
                throw new UnauthorizedAccessException("status=800");
            }

            Initialize(localpass);
        }

        public void Initialize(string localpass)
        {
            Localpass = localpass;
            ac900 = new AC900(localpass, 915);
            // On the first call the field is null and the null-conditional skips disposal; on
            // later calls the old form is disposed before being replaced.
            libraryDlg?.Dispose();
            libraryDlg = new LibraryForm(ac900);
        }

        public async Task<int> LoadLibraryDlg()
        {
            // A null result skips the import step entirely.
            var plgs = ac900.GetPlgs();
            if (plgs != null)
            {
                using (PlgsStatus plgsStatus = new PlgsStatus())
                {
                    plgsStatus.Show();
                    // Progress<T> posts each report to the context captured here, so the progress
                    // bar is updated on the UI thread while the import runs.
                    IProgress<AC900.ReportFormat> reportReceiver = new Progress<AC900.ReportFormat>(report =>
                    {
                        plgsStatus.UpdateProgressBar(report.Percent, report.Msg);
                    });

                    var status = await ac900.ImportAddedPlgs(reportReceiver, plgs);
                    // The "Plgs" registry value is removed only on status 60, and AC900 and the
                    // form are rebuilt so the imported library is read. On any other status it
                    // stays, so the same add-ons are offered again on the next call.
                    if (status == 60)
                    {
                        AuxPlgs.RegistryUtil.DelReg(@"Software\Seldavia\TorvaNex", "Plgs");
                        Initialize(Localpass);
                    }
                }
            }
            // Reached whether or not an import ran; if the import's reinitialize already loaded a
            // library, this dialog is skipped.
            if (ac900.Library == null)
            {
                using (LibraryStatus libraryStatus = new LibraryStatus(ac900))
                {
                    libraryStatus.ShowDialog();
                    var status = libraryStatus.OutRes;

                    // Only status 50 rebuilds AC900 and the form; any other result leaves Library
                    // null, so the method returns -1 below.
                    if (status == 50)
                    {
                        Initialize(Localpass);
                    }
                }
            }
            if (ac900.Library != null)
            {
                // Blocks until the form closes; its OutRes becomes this method's return value.
                libraryDlg.ShowDialog();
                libraryDlg.Dispose();
            }
            else
            {
                // Returned when neither the import nor the status dialog produced a library.
                return -1;
            }
            return libraryDlg.OutRes;
        }

        public int LoadBlocksLibraryForm(int productId)
        {
            // No import or library check happens here; the form receives the AC900 and product id
            // directly, and OutRes is read before the using block disposes it.
            using (BlocksLibraryForm blocksLibraryForm = new BlocksLibraryForm(ac900, productId))
            {
                blocksLibraryForm.ShowDialog();
                
                return blocksLibraryForm.OutRes;
            }
        }
    }

    public class LispFunctions
    {
        [LispFunction("loadLibraryForm")]
        public static ResultBuffer LoadLibraryForm(ResultBuffer args)
        {
            try
            {
                // Only the first argument is examined and extra arguments are ignored; a missing,
                // non-text or wrong key falls through to the text error response.
                if (args != null && args.AsArray().Length > 0)
                {
                    var firstArg = args.AsArray()[0];
                    if (firstArg.TypeCode == (int)LispDataType.Text)
                    {
                        string localpass = (string)firstArg.Value;
                        if (localpass == "localkey155454")
                        {
                            var ac915 = new App915(localpass);
                            // AutoCAD takes a result buffer, not a task, so the dialog's task is
                            // waited for here while the form messages are pumped.
                            var loading = ac915.LoadLibraryDlg();
                            // Sleeping 1 ms between DoEvents calls keeps the loop from spinning at
                            // full CPU while the dialogs run.
                            while (!loading.IsCompleted) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(1); }
                            // The task has already completed, so GetResult returns at once and
                            // rethrows any exception from the dialog code.
                            var outres = loading.GetAwaiter().GetResult();
                            return new ResultBuffer(
                                new TypedValue((int)LispDataType.Int32, outres)
                            );
                        }
                    }
                }

                // Error response
                return new ResultBuffer(
                    new TypedValue((int)LispDataType.Text, "Invalid or unauthorized access.")
                );
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                // Only AutoCAD runtime exceptions become an error text; other exception types
                // propagate out to AutoCAD.
                return new ResultBuffer(
                    new TypedValue((int)LispDataType.Text, $"Error: {ex.Message}")
                );
            }
        }

        [LispFunction("loadBlocksLibraryPalette")]
        public static ResultBuffer LoadBlocksLibraryPalette(ResultBuffer args)
        {
            try
            {
                // Exactly two arguments are required, the key text and the product id.
                if (args == null || args.AsArray().Length != 2)
                {
                    return new ResultBuffer(
                        new TypedValue((int)LispDataType.Text, "Invalid number of arguments.")
                    );
                }

                var arguments = args.AsArray();
                var passArg = arguments[0];
                var productIdArg = arguments[1];

                if (passArg.TypeCode != (int)LispDataType.Text || passArg.Value.ToString() != "localkey155454")
                {
                    return new ResultBuffer(
                        new TypedValue((int)LispDataType.Text, "Unauthorized access.")
                    );
                }

                string localpass = passArg.Value.ToString();

                // Only a 16-bit LISP integer is accepted, so a 32-bit integer or a real is
                // rejected; Convert then widens it to int.
                if (productIdArg.TypeCode != (int)LispDataType.Int16)
                {
                    return new ResultBuffer(
                        new TypedValue((int)LispDataType.Text, "Invalid Product Id.")
                    );
                }

                int productId = Convert.ToInt32(productIdArg.Value);

                var ac915 = new App915(localpass);
                var outres = ac915.LoadBlocksLibraryForm(productId);

                return new ResultBuffer(
                    new TypedValue((int)LispDataType.Int32, outres)
                );
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                return new ResultBuffer(
                    new TypedValue((int)LispDataType.Text, $"Error: {ex.Message}")
                );
            }
        }
    }
}
