/*
 * Drives a Windows Forms dialog for browsing a product library through five linked list boxes,
 * previewing one product's view images and starting commands. All selection state lives in the
 * shared _ac900 object: ProdIdx holds one selected index per list, Lst5i maps rows of the last
 * list to product ids, and Lst5iu holds ids that the update icon marks. A selection change writes
 * ProdIdx, recomputes Lst5i and Lst5iu, then repopulates the dialog; every repopulation detaches
 * the relevant event handlers first so that setting DataSource, SelectedIndex or Checked does not
 * re-enter the same handlers. Command buttons persist units, ProdIdx and view, set OutRes to a
 * result code or product id, and close the form, while sync and remove buttons await server
 * imports and report progress into the bar.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using DictionaryUtil = TorvaNex.AuxPlgs.DictionaryUtil;
using ObjectSelection = TorvaNex.AuxPlgs.ObjectSelection;
using RegistryUtil = TorvaNex.AuxPlgs.RegistryUtil;

using AC900 = TorvaNex.AuthPlgs.AC900;
using DbMgd = Autodesk.AutoCAD.DatabaseServices;
using EdiMgd = Autodesk.AutoCAD.EditorInput;
using RtmMgd = Autodesk.AutoCAD.Runtime;

using AcObject = TorvaNex.TorvaNex_Object.AcObject;



namespace TorvaNex.FormPlgs
{
    public partial class LibraryForm : Form
	{
		/// <summary>
		/// Names of the five list boxes, filled by InitializeDialog and readable and writable
		/// through ListBoxNames; nothing in this class reads them back.
		/// </summary>
		private string[] _listBoxNames { get; set; }
        private string[] _controlsNames { get; set; }
        private List<string> _viewNames { get; set; }

        /// <summary>
        /// Shared state object passed in by the caller; the dialog reads and writes its ProdIdx,
        /// Lst5i, Lst5iu, Units and CurrentView directly, so changes stay visible to the caller
        /// after the form closes.
        /// </summary>
        public AC900 _ac900;
        /// <summary>
        /// Result left for the code that opened the form: a product id after RUN or at
        /// construction, 11, 12, 13 or 14 from the command buttons, and 0 from Cancel, Logout or an
        /// emptied library.
        /// </summary>
        public int OutRes { get; private set; }

		// Updates TorvaNex_Object
	    private Bitmap updateIcon;

		// Manage search box action
        private IButtonControl originalAcceptButton;

		/// <summary>
		/// Construction order matters: controls must exist before InitializeDialog fills them, and
		/// owner drawing of Lst5 is switched on only after the first population.
		/// </summary>
		public LibraryForm(AC900 ac900)
        {
            _ac900 = ac900;
            
            // Creates the designer controls and attaches their event handlers, which the
            // Disable/Enable helpers later detach and reattach in pairs.
            InitializeComponent();
            InitializeDialog();
            // Runs after PopLibraryDlg, so updateIcon is loaded before Lst5_DrawItem is subscribed
            // and can first read it.
            InitializeCustomComponents();

            // With no library, OutRes keeps the int default of 0.
            if (_ac900.Library != null)
            {
                OutRes = _ac900.Lst5i[_ac900.ProdIdx[4]];
            }
		}


        /// <summary>
        /// Public wrappers over the backing fields below; replacing ListBoxNames or ControlsNames
        /// does not change which controls EnableControl or GetSelectedIndex address, since those
        /// match hard-coded names.
        /// </summary>
        public string[] ListBoxNames
        {
            get { return _listBoxNames; }
            set { _listBoxNames = value;}
        }
        
        public string[] ControlsNames
        {
            get { return _controlsNames; }
            set { _controlsNames = value;}
        }

        public List<string> ViewNames
        {
            get { return _viewNames; }
            set { _viewNames = value;}
        }

        /// <summary>
        /// Fills the name tables and then populates every list, image and radio button through
        /// PopLibraryDlg.
        /// </summary>
        public void InitializeDialog()
        {
            // Each name matches a Name given in the designer, so GetSelectedIndex accepts these
            // strings as they stand.
            _listBoxNames  = new string[] { "Lst1", "Lst2", "Lst3", "Lst4", "Lst5"};
            _controlsNames = new string[] { "Lst1", "Lst2", "Lst3", "Lst4", "Lst5",
                                            "sa", "Add", "Remove", "Syncweb", "Syncdwg",
                                            "accept",
                                            "Qtf", "Boq", "Drawtag", "Drawtable",
                                            "Meter", "Cm", "MM", "Inch",
                                            "Plan", "Elev", "Side", "Back", "Sec", "Td",
                                            "Act", "Lk"};
            // Lowercase view keys; capitalizing the first letter gives the radio button name ("td"
            // becomes "Td"), and the key itself prefixes image files such as "plan42.jpg" for
            // product 42.
            _viewNames     = new List<string> { "plan", "elev", "side", "back", "sec", "td"};

            // The Bill Of Quantities button starts disabled; this class re-enables it only if
            // EnableControl("Boq", true) is called.
            Boq.Enabled = false;

            PopLibraryDlg();
        }

        // Updates TorvaNex_Object
        private void InitializeCustomComponents()
        {
            // Load the update icon
            updateIcon = new Bitmap(Properties.Resources.Update);

            // Set DrawMode and subscribe to DrawItem event
            Lst5.DrawMode = DrawMode.OwnerDrawFixed;
            // With OwnerDrawFixed every row is painted by Lst5_DrawItem, so the text, the update
            // icon and the focus rectangle all come from that method.
            Lst5.DrawItem += Lst5_DrawItem;
            // Overrides the designer's 16 so a row is tall enough for the icon; the fixed height
            // is what Update_Click relies on when recomputing the icon position.
            Lst5.ItemHeight = 20; // Increase item height to accommodate the icon

            // Handle mouse clicks for the update button
            Lst5.MouseDown += Update_Click;
        }

        // Updates TorvaNex_Object
        private void Lst5_DrawItem(object sender, DrawItemEventArgs e)
        {
            // DrawItem can fire with index -1 for an empty list, which has no item to paint.
            ListBox lb = sender as ListBox;
            if (lb == null || e.Index < 0) return;

            // Row text comes from the bound string array, while the product id comes from Lst5i at
            // the same index, so the two lists must stay parallel.
            string itemText = lb.Items[e.Index].ToString();
            // The row index must be within Lst5i's range; PopListBoxDlg and the selection handler
            // refresh Lst5i together with the list's data source.
            int productId = _ac900.Lst5i[e.Index];
            e.DrawBackground();

            int iconWidth = updateIcon.Width;
            int iconHeight = updateIcon.Height;

            // Calculate the rectangle for the item text, leaving space for the icon
            Rectangle textRect = new Rectangle(
                e.Bounds.Left, 
                e.Bounds.Top, 
                e.Bounds.Width - iconWidth - 4, 
                e.Bounds.Height
            );

            // Icon sits 4 pixels from the right edge and is centred vertically; for example a
            // 16-pixel icon in a 20-pixel row starts 2 pixels below the row top. Update_Click
            // repeats this arithmetic to hit-test clicks.
            Rectangle iconRect = new Rectangle(
                e.Bounds.Right - iconWidth - 4,
                e.Bounds.Top + (e.Bounds.Height - iconHeight) / 2,
                iconWidth,
                iconHeight
            );

            // Draw the text
            e.Graphics.DrawString(itemText, e.Font, Brushes.Black, textRect);

            // Draw the icon if it's in Lst5iu
            if (_ac900.Lst5iu.Contains(productId))
            {
                // Only ids listed in Lst5iu get the icon, so removing an id from Lst5iu and
                // invalidating the list hides it.
                e.Graphics.DrawImage(updateIcon, iconRect);
            }

            // Draw the focus rectangle
            e.DrawFocusRectangle();
        }

        // Updates TorvaNex_Object
        private async void Update_Click(object sender, MouseEventArgs e)
        {
            // Handles every mouse press on Lst5, not only clicks on the icon, so the early returns
            // let ordinary selection clicks pass through unchanged.
            int index = Lst5.IndexFromPoint(e.Location);
            if (index == -1) return; // No item clicked

            int iconWidth = updateIcon.Width;
            int iconHeight = updateIcon.Height;

            // Same placement as in Lst5_DrawItem, using the client width for the right edge; if
            // one calculation changes, the other must change with it or clicks will miss the drawn
            // icon.
            Rectangle iconRect = new Rectangle(
                Lst5.ClientRectangle.Width - iconWidth - 4,
                Lst5.GetItemRectangle(index).Top + (Lst5.GetItemRectangle(index).Height - iconHeight) / 2,
                iconWidth,
                iconHeight
            );

            // Click outside the icon's rectangle is an ordinary selection click.
            if (!iconRect.Contains(e.Location)) return; // Click not on the icon

            int productId = _ac900.Lst5i[index];
            if (!_ac900.Lst5iu.Contains(productId)) return; // Not an updated product

            // Removes the local copy of the product before re-importing it through
            // ImportUserLibrary with the same id.
            Product.Delete(productId);

            var reportReceiver = new Progress<AC900.ReportFormat>(report =>
            {
                UpdateProgressBar(report.Percent, report.Msg);
            });

            // Progress reports land on the UI thread because the Progress object was created
            // there. The returned status is not checked; instead the product's own up-to-date
            // state decides whether the icon is cleared.
            int? status = await _ac900.ImportUserLibrary(productId, reportReceiver);
            if (Product.IsUpToDate(productId))
            {
                _ac900.Lst5iu.Remove(productId);
                Lst5.Invalidate();
            }
        }

        /// <summary>
        /// Full refresh in a fixed order: lists first, since PopImagesDlg reads the product chosen
        /// by ProdIdx[4], then images, then the unit radio button.
        /// </summary>
        public void PopLibraryDlg()
        {
            PopListBoxDlg();
            PopImagesDlg();
            // Checking the unit button raises UnitsRadioBtn_CheckedChanged, which writes the same
            // name back into Units, so this call leaves the value unchanged.
            CheckRadioButton(_ac900.Units);
        }

        /// <summary>
        /// Rebinds each list to the array _ac900 returns for that level and restores the selection
        /// from ProdIdx, the first list using ProdIdx[0] and the fifth ProdIdx[4].
        /// </summary>
        public void PopListBoxDlg()
        {
            // Without detaching, each SelectedIndex assignment below would run
            // LstBox_SelectedIndexChanged, which calls PopLibraryDlg and repopulates again from
            // inside this loop.
            DisableListBoxEventHandlers();
            
            for(var i=1; i <=5; i++)
            {
                string[] li = _ac900.ListBoxArray(i);
                
                if (i == 1)
                {
                    // Selection is only set when the array has items; a null or empty array leaves
                    // the list with no selection.
                    Lst1.DataSource = li;
                    if (li != null && li.Length > 0)
                        Lst1.SelectedIndex = _ac900.ProdIdx[0];
                }
                if (i == 2)
                {
 					Lst2.DataSource = li;
                    if (li != null && li.Length > 0)
                        Lst2.SelectedIndex = _ac900.ProdIdx[1];
               }
                if (i == 3)
                {
 					Lst3.DataSource = li;
                    if (li != null && li.Length > 0)
                        Lst3.SelectedIndex = _ac900.ProdIdx[2];
                }
                if (i == 4)
                {
					Lst4.DataSource = li;
                    if (li != null && li.Length > 0)
                        Lst4.SelectedIndex = _ac900.ProdIdx[3];
                }
                if (i == 5)
                {
  					// Lst5 allows extended multi-selection, so assigning -1 clears every selected
  					// row, not just one.
  					Lst5.DataSource = li;
 
                    // Nullify selection before setting to a new value,
                    // so the listbox will always reflect the selected changes
                    Lst5.SelectedIndex = -1;

                    if (li != null && li.Length > 0)
                        Lst5.SelectedIndex = _ac900.ProdIdx[4];
                }
            }

            // OutRes follows the restored fifth-list selection whenever a library exists.
            if (_ac900.Library != null)
            {
                OutRes = _ac900.Lst5i[_ac900.ProdIdx[4]];
            }

            EnableListBoxEventHandlers();
        }

        /// <summary>
        /// Same population as PopListBoxDlg without the null and empty-array checks, including the
        /// unconditional OutRes update.
        /// </summary>
        public void PopListBoxDlg_dev01()
        {
            DisableListBoxEventHandlers();
            
            for(var i=1; i <=5; i++)
            {
                string[] li = _ac900.ListBoxArray(i);
                
                if (i == 1)
                {
                    Lst1.DataSource = li;
                    Lst1.SelectedIndex = _ac900.ProdIdx[0];
                }
                if (i == 2)
                {
 					Lst2.DataSource = li;
                    Lst2.SelectedIndex = _ac900.ProdIdx[1];
               }
                if (i == 3)
                {
 					Lst3.DataSource = li;
                    Lst3.SelectedIndex = _ac900.ProdIdx[2];
                }
                if (i == 4)
                {
					Lst4.DataSource = li;
                    Lst4.SelectedIndex = _ac900.ProdIdx[3];
                }
                if (i == 5)
                {
  					Lst5.DataSource = li;
 
                    // Nullify selection before setting to a new value,
                    // so the listbox will always reflect the selected changes
                    Lst5.SelectedIndex = -1;

                    Lst5.SelectedIndex = _ac900.ProdIdx[4];
                }
            }

            OutRes = _ac900.Lst5i[_ac900.ProdIdx[4]];

            EnableListBoxEventHandlers();
        }

        /// <summary>
        /// Enables only the view radio buttons whose image appears in the product's resource list,
        /// chooses a view, and starts loading that view's image into MainImage.
        /// </summary>
        public void PopImagesDlg()
        {
            // Checking a view button below would otherwise run ViewsRadioBtn_CheckedChanged and
            // start a second image load for the same view.
            DisableViewsRadioBtnEventHandlers();

            if (_ac900.Library == null)
            {
                // No library: the picture is cleared and all six view buttons are disabled.
                InsertImage("MainImage", null);
                foreach (string name in _viewNames)
                {
                    // First letter capitalized
                    string radioBtnName = char.ToUpper(name[0]) + name.Substring(1);
                    EnableControl(radioBtnName, false);
                }
                EnableViewsRadioBtnEventHandlers();
            }
            else
            {
                // Product shown is the one at ProdIdx[4] in the fifth list, mapped to its id
                // through Lst5i.
                int productId = _ac900.Lst5i[_ac900.ProdIdx[4]];

                List<string> resList = Product.GetResources(productId);
                List<string> viewsList = new List<string>();

                foreach (string name in _viewNames)
                {
                    // A view counts as available only when the resource list names its file
                    // exactly, for example "elev42.jpg" for view "elev" of product 42.
                    string match = $"{name}{productId}.jpg";
                    if (resList.Contains(match))
                    {
                        viewsList.Add(name);
                        string radioBtnName = char.ToUpper(name[0]) + name.Substring(1);
                        EnableControl(radioBtnName, true);
                    }
                    else
                    {
                        string radioBtnName = char.ToUpper(name[0]) + name.Substring(1);
                        EnableControl(radioBtnName, false);
                    }
                }
            // 4. Check if any images were found
                if (viewsList.Count == 0) 
                {
                    InsertImage("MainImage", null);
                }
                else
                {
                    // Keeps the last chosen view when this product has it; otherwise CurrentView
                    // is moved to the first available view in _viewNames order, so a product with
                    // only "side" and "sec" images shows "side".
                    bool camexist = viewsList.Contains(_ac900.CurrentView);
                    string radioBtnName;
                    
                    if (camexist)
                    {
                        // First letter capitalized
                        radioBtnName = char.ToUpper(_ac900.CurrentView[0]) + _ac900.CurrentView.Substring(1);
                    }
                    else
                    {
                        // Update the current camera seat to an available camera seat, so it can reload the image correctly.
                        _ac900.CurrentView = viewsList[0];
                        // First letter capitalized
                        radioBtnName = char.ToUpper(_ac900.CurrentView[0]) + _ac900.CurrentView.Substring(1);
                    }

                    // Check the current view and display its image
                    CheckRadioButton(radioBtnName);

                    // File name joins view key, product id and extension, e.g. "sec42.jpg";
                    // SlideImage prefixes it with AppFilePath.
                    string curViewImage = _ac900.CurrentView + productId.ToString() + ".jpg";
                    // The load is not awaited, so a download ends after PopImagesDlg returns. It
                    // starts on the UI thread and resumes there, which alone may set the picture.
                    _ = SlideImage("MainImage", curViewImage);
                }

                EnableViewsRadioBtnEventHandlers();
            }
        }

        // Show the image, downloading it first when it is not on disk
        private async Task SlideImage(string imageBoxName, string imageName)
        {
            // Null name clears the picture.
            if (imageName != null)
            {
                var imagePath = _ac900.AppFilePath + imageName;

                if (File.Exists(imagePath))
                {
                    InsertImage(imageBoxName, imagePath);
                }
                else
                {
                    var reportReceiver = new Progress<AC900.ReportFormat>(report =>
                    {
                        UpdateProgressBar(report.Percent, report.Msg);
                    });
                        
                    try
                    {
                        string result = await _ac900.DownloadFileAsync(imagePath, reportReceiver);
                        // Only this exact reply string counts as a finished download; any other
                        // reply leaves the picture empty.
                        if (result == "status=12")
                        {
                            InsertImage(imageBoxName, imagePath);
                        }
                        else
                        {
                            InsertImage(imageBoxName, null);
                        }
                    }
                    catch (RtmMgd.Exception)
                    {
                        // Only RtmMgd.Exception is caught here; other exception types leave this
                        // method without changing the picture.
                        InsertImage(imageBoxName, null);
                    }
                }
            }
            else
            {
                InsertImage(imageBoxName, null); // Pass null if imageName is null
            }
        }

        /// <summary>
        /// Maps a box name to its PictureBox; only "MainImage" is known, and any other name is
        /// written to the console and changes nothing.
        /// </summary>
        private void InsertImage(string imageBoxName, string imagePath)
        {
            PictureBox pictureBox = null;
            switch (imageBoxName)
            {
                case "MainImage":
                    pictureBox = MainImage;
                    break;
                default:
                    Console.WriteLine("Unknown imageBoxName: " + imageBoxName);
                    break;
            }
            
            // Dispose the current image in the PictureBox, if it exists
            if (pictureBox != null)
            {
                 // Image.FromFile keeps its file open until the image is disposed, so the old
                 // image is disposed first to release its file and handle.
                 if (pictureBox.Image != null)
                {
                    pictureBox.Image.Dispose();
                    pictureBox.Image = null; // Clear the reference after disposing
                }
                // Load the new image from the file
                if (imagePath != null)
                {
                    // A missing or unreadable file makes FromFile throw; SlideImage only reaches
                    // this line after File.Exists or a reported download.
                    pictureBox.Image = Image.FromFile(imagePath);
                }
            }
        }

        /// <summary>
        /// Enables or disables one control chosen by an exact, case-sensitive name; names that
        /// match no branch are ignored. "Cell_1" maps to MainImage, "Imgbar" to Progressbar and
        /// "Toptext" to Stat.
        /// </summary>
        public void EnableControl(string controlName, bool status)
        {
            if (controlName == "Lst1") 
            { Lst1.Enabled = status;}
            else if (controlName == "Lst2") 
            { Lst2.Enabled = status;}
            else if (controlName == "Lst3") 
            { Lst3.Enabled = status;}
            else if (controlName == "Lst4") 
            { Lst4.Enabled = status;}
            else if (controlName == "Lst5") 
            { Lst5.Enabled = status;}

            else if (controlName == "Sa")    
            { Sa.Enabled = status;}

            else if (controlName == "Meter")
            { Meter.Enabled = status;}
            else if (controlName == "Cm")
            { Cm.Enabled = status;}
            else if (controlName == "MM")    
            { MM.Enabled = status;}
            else if (controlName == "Inch")  
            { Inch.Enabled = status;}

            else if (controlName == "Plan")  
            { Plan.Enabled = status;}
            else if (controlName == "Elev")  
            { Elev.Enabled = status;}
            else if (controlName == "Side")  
            { Side.Enabled = status;}
            else if (controlName == "Back")  
            { Back.Enabled = status;}
            else if (controlName == "Sec")   
            { Sec.Enabled = status;}
            else if (controlName == "Td")    
            { Td.Enabled = status;}

            else if (controlName == "Accept")
            { Accept.Enabled = status;}
            else if (controlName == "Cell_1"){ MainImage.Enabled = status;}
            else if (controlName == "Login") 
            { Login.Enabled = status;}
            else if (controlName == "Logout") 
            { Logout.Enabled = status;}
            else if (controlName == "Syncweb")
            { Syncweb.Enabled = status;}
            else if (controlName == "Syncdwg")
            { Syncdwg.Enabled = status;}
            else if (controlName == "Remove")
            { Remove.Enabled = status;}
            else if (controlName == "Add")   
            { Add.Enabled = status;}
            else if (controlName == "Boq")   
            { Boq.Enabled = status;}
            else if (controlName == "Qtf")   
            { Qtf.Enabled = status;}
            else if (controlName == "Drawtag")
            { Drawtag.Enabled = status;}
            else if (controlName == "Drawtable")
            { Drawtable.Enabled = status;}

            else if (controlName == "Lk")    
            { Lk.Enabled = status;} 

            else if (controlName == "Help")  
            { Help.Enabled = status;}
            else if (controlName == "Imgbar")
            { Progressbar.Enabled = status;}
            else if (controlName == "Toptext")
            { Stat.Enabled = status;}
            else if (controlName == "Percent")
            { Percent.Enabled = status;}
		}

        /// <summary>
        /// Writes the bar, the percent text and the status text; value must lie in the bar's
        /// default 0 to 100 range or setting Value throws.
        /// </summary>
        public void UpdateProgressBar(int value, string message)
        {
            // At 100 any message is replaced, so Syncdwg's "The drawing is 100% synced." is shown
            // as "Completed".
            if(value == 100)
            {
                message = "Completed";
            }
            
            // Reports normally arrive on the UI thread through Progress, but a call from another
            // thread is marshalled through Invoke and waits until the controls are updated.
            if (Progressbar.InvokeRequired || Percent.InvokeRequired || Stat.InvokeRequired)
            {
                Progressbar.Invoke(new Action(() =>
                {
                    Progressbar.Value = value;
                    Percent.Text = value.ToString() + "%";
                    Stat.Text = message;
                }));
            }
            else
            {
                Progressbar.Value = value;
                Percent.Text = value.ToString() + "%";
                Stat.Text = message;
            }
		}

        private void PerformSearch_dev01()
        {
        }

        /// <summary>
        /// Search flow: the typed text is matched to a product name, the product's category
        /// positions are copied into ProdIdx, and the whole dialog is repopulated on that product.
        /// </summary>
        private void PerformSearch()
        {
            // Step 1. Get the search box text
            string searchText = TxtSearchBox.Text;

            /// Step 2: Pass The Search Text To "MatchProductNames"
            // "MatchProductNames" returns either the product name or a message like "No items match your search."
            string result = _ac900.MatchProductNames(searchText);
            
            // Match failure is signalled by this exact message text, which is then shown to the
            // user as it stands.
            if (result != "No items match your search.")
            {
                /// Step3: Find The Product Id
                int productId = Product.GetId(result);

                /// Step 4: Get The Categories From The Matching Product
                List<object> categories = Product.GetCategories(productId);

                // Check if categories is not null and has sufficient items
                if (categories != null && categories.Any())
                { 
                /// Step 5: Update The Categories
                    _ac900.ProdIdx[0] = (int)categories[3];
                    // Together with the line above, the indexes come from positions 3, 8, 13, 18
                    // and 23, five apart, so categories must hold at least 24 items or the reads
                    // throw.
                    _ac900.ProdIdx[1] = (int)categories[8];
                    _ac900.ProdIdx[2] = (int)categories[13];
                    _ac900.ProdIdx[3] = (int)categories[18];
                    _ac900.ProdIdx[4] = (int)categories[23];

                    // Ensure idxs have valid values or set to -1 if there are no matching items
                    _ac900.ProdIdx = MyLibrary.ValidateProdIdx(_ac900.ProdIdx);

                //// Update Lst5i And Lst5iu And Populate The Dialog Box
                    _ac900.Lst5i = _ac900.ListBox5i();
                    // Lst5i and Lst5iu are rebuilt for the new ProdIdx before PopLibraryDlg binds
                    // the fifth list and reads Lst5i.
                    _ac900.Lst5iu = _ac900.ListBox5iu();
                    PopLibraryDlg();
                }
            }
            else
            {
                // An empty categories list falls through without a message and leaves the
                // selection unchanged.
                MessageBox.Show(result);
            }
        }

        /// <summary>
        /// Must be paired with EnableListBoxEventHandlers; removing a handler that is not attached
        /// does nothing, but an extra Enable would attach it twice and run it twice per change.
        /// </summary>
        public void DisableListBoxEventHandlers()
        {
            Lst1.SelectedIndexChanged -= LstBox_SelectedIndexChanged;
            Lst2.SelectedIndexChanged -= LstBox_SelectedIndexChanged;
            Lst3.SelectedIndexChanged -= LstBox_SelectedIndexChanged;
            Lst4.SelectedIndexChanged -= LstBox_SelectedIndexChanged;
            Lst5.SelectedIndexChanged -= Lst5_SelectedIndexChanged;
        }

        public void EnableListBoxEventHandlers()
        {
            Lst1.SelectedIndexChanged += LstBox_SelectedIndexChanged;
            Lst2.SelectedIndexChanged += LstBox_SelectedIndexChanged;
            Lst3.SelectedIndexChanged += LstBox_SelectedIndexChanged;
            Lst4.SelectedIndexChanged += LstBox_SelectedIndexChanged;
            Lst5.SelectedIndexChanged += Lst5_SelectedIndexChanged;
        }

        /// <summary>
        /// Returns the current SelectedIndex of the named list, or -1 for an unknown name.
        /// </summary>
        public int GetSelectedIndex(string listName)
        {
            if (listName == "Lst1")
            {return Lst1.SelectedIndex;}
            else if (listName == "Lst2")
            {return Lst2.SelectedIndex;}
            else if (listName == "Lst3")
            {return Lst3.SelectedIndex;}
            else if (listName == "Lst4")
            {return Lst4.SelectedIndex;}
            else if (listName == "Lst5")
            {return Lst5.SelectedIndex;}
            else
            {return -1;}
        }

        /// <summary>
        /// Paired with EnableViewsRadioBtnEventHandlers in every branch of PopImagesDlg, keeping
        /// one subscription per view button.
        /// </summary>
        public void DisableViewsRadioBtnEventHandlers()
        {
            Plan.CheckedChanged -= ViewsRadioBtn_CheckedChanged;
			Elev.CheckedChanged -= ViewsRadioBtn_CheckedChanged;
			Side.CheckedChanged -= ViewsRadioBtn_CheckedChanged;
			Back.CheckedChanged -= ViewsRadioBtn_CheckedChanged;
			Sec.CheckedChanged  -= ViewsRadioBtn_CheckedChanged;
			Td.CheckedChanged   -= ViewsRadioBtn_CheckedChanged;
        }

        public void EnableViewsRadioBtnEventHandlers()
        {
            Plan.CheckedChanged += ViewsRadioBtn_CheckedChanged;
			Elev.CheckedChanged += ViewsRadioBtn_CheckedChanged;
			Side.CheckedChanged += ViewsRadioBtn_CheckedChanged;
			Back.CheckedChanged += ViewsRadioBtn_CheckedChanged;
			Sec.CheckedChanged  += ViewsRadioBtn_CheckedChanged;
			Td.CheckedChanged   += ViewsRadioBtn_CheckedChanged;
        }

        /// <summary>
        /// Unit buttons sit in unitBox and view buttons directly on the form, so checking one unit
        /// unchecks only the other units, and checking one view unchecks only the other views.
        /// Unknown names change nothing.
        /// </summary>
        public void CheckRadioButton(string btnName)
        {
            if (btnName == "Meter")
            {Meter.Checked = true;}
            else if (btnName == "Cm")
            {Cm.Checked = true;}
			else if (btnName == "MM")
            {MM.Checked = true;}
			else if (btnName == "Inch")
            {Inch.Checked = true;}

            else if (btnName == "Plan")
            {Plan.Checked = true;}
			else if (btnName == "Elev")
            {Elev.Checked = true;}
			else if (btnName == "Side")
            {Side.Checked = true;}
			else if (btnName == "Back")
            {Back.Checked = true;}
			else if (btnName == "Sec")
            {Sec.Checked = true;}
			else if (btnName == "Td")
            {Td.Checked = true;}
        }
        
        /// <summary>
        /// Handles a selection change in any of the first four lists; the fifth list has its own
        /// handler.
        /// </summary>
        private void LstBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(sender is ListBox lb)
            {
                // Update the ListBox PropeIdx with the selected ListBox name
                switch (lb.Name)
                {
                    // Only the changed list's slot is written; ValidateProdIdx then receives all
                    // five indexes, including those of lower lists that may no longer fit the new
                    // parent.
                    case "Lst1":
                    { _ac900.ProdIdx[0] = lb.SelectedIndex;     break; }
                    case "Lst2":
                    { _ac900.ProdIdx[1] = lb.SelectedIndex;     break; }
                    case "Lst3":
                    { _ac900.ProdIdx[2] = lb.SelectedIndex;     break; }
                    case "Lst4":
                    { _ac900.ProdIdx[3] = lb.SelectedIndex;     break; }
                }

                // Ensure idxs have valid values or set to -1 if there are no matching items
                _ac900.ProdIdx = MyLibrary.ValidateProdIdx(_ac900.ProdIdx);
                
                // Get The ListBox5i (A List Of Ints, Not Strings)
                _ac900.Lst5i = _ac900.ListBox5i();
                
                // Updates TorvaNex_Object
                // Find products with the update flag set
                _ac900.Lst5iu = _ac900.ListBox5iu();

                // Rebinding all lists happens with their handlers detached, so this handler does
                // not run again during the rebuild.
                PopLibraryDlg();
            }
        }

        /// <summary>
        /// Shows the newly selected product in the fifth list without rebuilding any list.
        /// </summary>
        private void Lst5_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(sender is ListBox lb)
            {
                // Deselecting the last selected item leaves no product to show; ProdIdx[4] keeps it.
                if (Lst5.SelectedIndex < 0) return;

                // Update the ListBox PropeIdx with the selected ListBox name
                _ac900.ProdIdx[4] = Lst5.SelectedIndex;

                // Get The ListBox5i (A List Of Ints, Not Strings)
                _ac900.Lst5i = _ac900.ListBox5i();

                // Lst5i must be current before PopImagesDlg maps ProdIdx[4] to a product id.
                PopImagesDlg();

                // With several rows selected, SelectedIndex reports the lowest one, so OutRes and
                // the preview follow that row.
                OutRes = _ac900.Lst5i[_ac900.ProdIdx[4]];
            }
        }

		/// <summary>
		/// Stores the checked button's Name ("Meter", "Cm", "MM" or "Inch") as the units; the
		/// button being unchecked also raises the event but is skipped.
		/// </summary>
		private void UnitsRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            if(sender is RadioButton rbtn && rbtn.Checked)
            {
                _ac900.Units = rbtn.Name;
            }
        }
		/// <summary>
		/// Converts the button name back to a view key, "Td" to "td", and loads that product's
		/// image for it; only the newly checked button acts.
		/// </summary>
		private void ViewsRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            if(sender is RadioButton rbtn && rbtn.Checked)
            {
                // Update the current camera seat
                _ac900.CurrentView = char.ToLower(rbtn.Name[0]) + rbtn.Name.Substring(1);
                
                // Update the imgbox
                int productId = _ac900.Lst5i[_ac900.ProdIdx[4]];
                // Uses the product at ProdIdx[4], e.g. view "back" and product 42 give
                // "back42.jpg".
                string curViewImage = _ac900.CurrentView + productId.ToString() + ".jpg";

                _ = SlideImage("MainImage", curViewImage);
            }
        }

        /// <summary>
        /// Select-all toggles every row of the fifth list while its selection handler is detached,
        /// so the preview and ProdIdx do not change row by row.
        /// </summary>
        private void Sa_CheckedChanged(object sender, EventArgs e)
        {
            if(sender is CheckBox cb)
            {
                // Detached first so that clearing and selecting rows below does not reach
                // Lst5_SelectedIndexChanged.
                Lst5.SelectedIndexChanged -= Lst5_SelectedIndexChanged;
                Lst5.BeginUpdate(); // To suspend drawing on control

                if (cb.Checked)
                {
                    for (int i = 0; i < Lst5.Items.Count; i++)
                    {
                        Lst5.SetSelected(i, true);
                    }
                }
                else
                {
                    for (int i = 0; i < Lst5.Items.Count; i++)
                    {
                        Lst5.SetSelected(i, false);
                    }
                
                    // After clearing, only the row remembered in ProdIdx[4] is selected again,
                    // restoring the single-product view.
                    Lst5.SelectedIndex = _ac900.ProdIdx[4];
                }
                Lst5.EndUpdate(); // Resume drawing
                Lst5.SelectedIndexChanged += Lst5_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// RUN stores the settings, prepares the selected product, and closes only when
        /// WarmUpProductId returns that same id; any other status keeps the dialog open.
        /// </summary>
        private async void Accept_Click(object sender, EventArgs e)
        {
            var reportReceiver = new Progress<AC900.ReportFormat>(report =>
            {
                UpdateProgressBar(report.Percent, report.Msg);
            });

            // Units, ProdIdx and current view are written to the registry, and the units are also
            // stored under "UNIT_XR" through DictionaryUtil, before the command runs; the other
            // command buttons repeat this same sequence.
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "*units",    _ac900.Units,       false);
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "prodidx",   _ac900.ProdIdx,     false);
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "cur_view",  _ac900.CurrentView, false);
            DictionaryUtil.SetRecX("UNIT_XR", _ac900.Units);

            int prodid = _ac900.Lst5i[_ac900.ProdIdx[4]];
            // Enter also triggers this button through AcceptButton, except while the search box
            // has focus.
            int? status = await _ac900.WarmUpProductId(prodid, reportReceiver);

            if (status == prodid)
            {
                OutRes = prodid;
                Close();
            }
        }
        
        /// <summary>
        /// Closes with result code 14 and saves nothing.
        /// </summary>
        private void Login_Click(object sender, EventArgs e)
        {
            OutRes = 14;

            Close();
        }

        /// <summary>
        /// Deletes the stored "act_email" registry value, then closes with result 0.
        /// </summary>
        private void Logout_Click(object sender, EventArgs e)
        {
            RegistryUtil.DelReg("Software\\Seldavia\\TorvaNex", "act_email");
            OutRes = 0;
			
			Close();
        }
        
        /// <summary>
        /// Re-imports the whole user library for AppId; on status 80 the library is reloaded and
        /// the dialog repopulated, and any other status leaves the dialog as it was.
        /// </summary>
        private async void Syncweb_Click(object sender, EventArgs e)
        {
            var reportReceiver = new Progress<AC900.ReportFormat>(report =>
            {
                UpdateProgressBar(report.Percent, report.Msg);
            });

            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "*units",    _ac900.Units,       false);
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "prodidx",   _ac900.ProdIdx,     false);
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "cur_view",  _ac900.CurrentView, false);
            DictionaryUtil.SetRecX("UNIT_XR", _ac900.Units);

            // Import user library from the server
            int? status = await _ac900.ImportUserLibrary(_ac900.AppId, reportReceiver);
            
            // Import is successful
            if(status == 80)
            {
                // Intitialize the updated library and repopulate listboxes
                _ac900.InitializeLibrary();
                // Repopulation runs before the empty check, so the lists are already bound to the
                // reloaded data when the form closes.
                PopLibraryDlg();

                // Close the form if the customer library is empty 
                if (_ac900.Library == null)
                {
                    OutRes = 0;
                    Close();

                    // Lets pending window messages run so the closing form is handled before the
                    // modal message box appears.
                    Application.DoEvents();

                // Show a message that the library is empty
                    string message = "Your library is empty.";
                    string title = "Library Empty";
                    
                    MessageBox.Show    (message, 
                                        title, 
                                        MessageBoxButtons.OK, 
                                        MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Gathers product ids found on drawing entities that are missing from the user library and
        /// asks the server to add them; with nothing to add it reports the drawing as synced.
        /// </summary>
        private async void Syncdwg_Click(object sender, EventArgs e)
        {
            var reportReceiver = new Progress<AC900.ReportFormat>(report =>
            {
                UpdateProgressBar(report.Percent, report.Msg);
            });

            StringBuilder productIdStringBuilder = new StringBuilder();
            
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "*units", _ac900.Units, false);
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "prodidx", _ac900.ProdIdx, false);
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "cur_view", _ac900.CurrentView, false);
            DictionaryUtil.SetRecX("UNIT_XR", _ac900.Units);

            // Gather the existing productIds in the user library
            List<int> libraryProductIds = MyLibrary.GetProductIds();

            // Now add dwgProductIds that are not in the user library

            // Collect a list of productIds to download from the webapp
            List<int> dwgProductIds = new List<int>();

            // Select all ACDB entities with XData attached
            EdiMgd.SelectionSet dwgProductObjectSet = ObjectSelection.XFilterByXData("ProdId$e");
            // A null selection set, meaning no matching entities, gives the same synced report as
            // an empty id list.
            if (dwgProductObjectSet != null)
            {
                // Process the results
                foreach (var objId in dwgProductObjectSet.GetObjectIds())
                {
                    // Each entity is read in its own short transaction and committed after
                    // reading; nothing is modified.
                    using (DbMgd.Transaction tr = objId.Database.TransactionManager.StartTransaction())
                    {
                        DbMgd.Entity entity = tr.GetObject(objId, DbMgd.OpenMode.ForRead) as DbMgd.Entity;
                        AcObject acObject = new AcObject(entity);
                        int productId = acObject.ProductId;
                        // Ids of 0, ids already in the library and repeats are skipped, so each
                        // missing product is requested once.
                        if(productId != 0 && !libraryProductIds.Contains(productId))
                        {
                            // Create a list of different productIds and exclude the ones already in the library
                            if (!dwgProductIds.Contains(productId))
                            {
                                dwgProductIds.Add(productId);
                            }
                        }
                        
                        tr.Commit();
                    }
                }

                // We have a drawing with objects
                if (dwgProductIds != null && dwgProductIds.Count > 0)
                {
                    // we have some products to download
                    foreach (int productId in dwgProductIds)
                    {
                        // Ids are joined with single spaces, e.g. 12 and 40 become "12 40" after
                        // the trailing space is trimmed.
                        productIdStringBuilder.Append(productId).Append(" ");
                    }

                    string productIdString = productIdStringBuilder.ToString().Trim(); // Remove the trailing space

                    // Status 60 counts as success; the library is reloaded and the lists rebuilt
                    // only then.
                    int? status = await _ac900.ImportUserLibraryAfterAdd(_ac900.AppId, productIdString, reportReceiver);

                    if(status == 60)
                    {
                        // Intitialize the updated library and repopulate listboxes
                        _ac900.InitializeLibrary();
                        PopLibraryDlg();
                    }
                }
                else // No product to sync
                {
                    // Value 100 makes UpdateProgressBar show "Completed" instead of this text.
                    UpdateProgressBar(100, "The drawing is 100% synced.");
                }
			}
            else // No product to sync
            {
                UpdateProgressBar(100, "The drawing is 100% synced.");
            }
        }

        /// <summary>
        /// Sends the ids of all selected rows of the fifth list to the server for removal, then on
        /// status 70 reloads the library and closes if it became empty.
        /// </summary>
        private async void Remove_Click(object sender, EventArgs e)
        {
            var reportReceiver = new Progress<AC900.ReportFormat>(report =>
            {
                UpdateProgressBar(report.Percent, report.Msg);
            });

            StringBuilder productIdStringBuilder = new StringBuilder();
            
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "*units", _ac900.Units, false);
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "prodidx", _ac900.ProdIdx, false);
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "cur_view", _ac900.CurrentView, false);
            DictionaryUtil.SetRecX("UNIT_XR", _ac900.Units);

            // Step1: Get selected indices
            List<int> selectedIndices = new List<int>();
            // Indices are copied before the await, since the later repopulation replaces the
            // list's selection.
            foreach (var index in Lst5.SelectedIndices)
            {
                selectedIndices.Add((int)index);
            }

            // Loop through ProductIds and appennd the selected ones to a string
            foreach (var index in selectedIndices)
            {
                // Indices outside Lst5i are skipped; with no rows selected the id string is empty
                // and is still passed to the server call.
                if (index >= 0 && index < _ac900.Lst5i.Count)
                {
                    int productId = _ac900.Lst5i[index];
                    productIdStringBuilder.Append(productId).Append(" ");
                }
            }

            string productIdString = productIdStringBuilder.ToString().Trim(); // Remove the trailing space

            // Reports progress through the same bar as the other server calls.
            int? status = await _ac900.ImportUserLibraryAfterRemove(_ac900.AppId, productIdString, reportReceiver);

            if(status == 70)
            {
                // Intitialize the updated library and repopulate listboxes
                _ac900.InitializeLibrary();
                PopLibraryDlg();

                // Close the form if the customer library is empty 
                if (_ac900.Library == null)
                {
                    OutRes = 0;
                    Close();

                    Application.DoEvents();

                // Show a message that the library is empty
                    string message = "Your library is empty.";
                    string title = "Library Empty";
                    
                    MessageBox.Show    (message, 
                                        title, 
                                        MessageBoxButtons.OK, 
                                        MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Opens a web page in the default handler; UseShellExecute is needed for Process.Start to
        /// hand a URL to the shell instead of treating it as an executable. Boq and Help follow the
        /// same pattern.
        /// </summary>
        private void Add_Click(object sender, EventArgs e)
        {
            string url = "https://www.torvanex.example/my-account/";

            try
            {
                // Only RtmMgd.Exception is caught around the start, and its message is written to
                // the console.
                var processStartInfo = new ProcessStartInfo
                {
                    FileName = url,
                    UseShellExecute = true
                };

                Process.Start(processStartInfo);
            }
            catch (RtmMgd.Exception ex)
            {
                Console.WriteLine("An error occurred while trying to open the URL: " + ex.Message);
            }
        }

        private void Boq_Click(object sender, EventArgs e)
        {
            string url = "https://www.torvanex.example/bill-of-quantities/";

            try
            {
                var processStartInfo = new ProcessStartInfo
                {
                    FileName = url,
                    UseShellExecute = true
                };

                Process.Start(processStartInfo);
            }
            catch (RtmMgd.Exception ex)
            {
                Console.WriteLine("An error occurred while trying to open the URL: " + ex.Message);
            }
        }
        
        /// <summary>
        /// Closes with result 11 after saving the settings; no product list is collected.
        /// </summary>
        private void Qtf_Click(object sender, EventArgs e)
        {
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "*units", _ac900.Units, false);
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "prodidx", _ac900.ProdIdx, false);
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "cur_view", _ac900.CurrentView, false);
            DictionaryUtil.SetRecX("UNIT_XR", _ac900.Units);

			// Distinct codes 11, 12, 13 and 14 tell the caller which button closed the form.
			OutRes = 11;
			
            Close();
        }

        /// <summary>
        /// Replaces _ac900.ProductIds with the ids of every selected row, in ascending row order,
        /// and closes with result 12; Drawtable does the same with 13.
        /// </summary>
        private void Drawtag_Click(object sender, EventArgs e)
        {
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "*units", _ac900.Units, false);
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "prodidx", _ac900.ProdIdx, false);
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "cur_view", _ac900.CurrentView, false);
            DictionaryUtil.SetRecX("UNIT_XR", _ac900.Units);

            // Collect the ProductIds of the selected items
            _ac900.ProductIds = new List<int>();
            // Each selected index must be valid for Lst5i, which holds while the list and Lst5i
            // are rebuilt together.
            foreach (var index in Lst5.SelectedIndices)
            {
                _ac900.ProductIds.Add(_ac900.Lst5i[(int)index]);
            }

            OutRes = 12;
			
            Close();
        }
        
        /// <summary>
        /// Same collection as Drawtag_Click, closing with result code 13.
        /// </summary>
        private void Drawtable_Click(object sender, EventArgs e)
        {
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "*units", _ac900.Units, false);
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "prodidx", _ac900.ProdIdx, false);
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex", "cur_view", _ac900.CurrentView, false);
            DictionaryUtil.SetRecX("UNIT_XR", _ac900.Units);

            // Collect the ProductIds of the selected items
            _ac900.ProductIds = new List<int>();
            foreach (var index in Lst5.SelectedIndices)
            {
                _ac900.ProductIds.Add(_ac900.Lst5i[(int)index]);
            }

            OutRes = 13;
			
            Close();
        }

        private void Act_Click(object sender, EventArgs e)
        {
        }

		/// <summary>
		/// Also bound as CancelButton, so Escape sets OutRes to 0 and closes.
		/// </summary>
		private void Cancel_Click(object sender, EventArgs e)
        {
            OutRes = 0;
			
            Close();
        }
        
        private void Help_Click(object sender, EventArgs e)
        {
            string url = "https://www.torvanex.example/get-started/";

            try
            {
                var processStartInfo = new ProcessStartInfo
                {
                    FileName = url,
                    UseShellExecute = true
                };

                Process.Start(processStartInfo);
            }
            catch (RtmMgd.Exception ex)
            {
                Console.WriteLine("An error occurred while trying to open the URL: " + ex.Message);
            }
        }

        private void Cell_1_Click(object sender, EventArgs e)
        {

        }
        
        /// <summary>
        /// Return in the search box runs the search instead of pressing the form's default button.
        /// </summary>
        private void TxtSearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;  // Suppress the bell sound
                e.Handled = true; // Stop the ENTER key from being passed to the next handler

                // Call the search function
                PerformSearch();
            }
        }

        /// <summary>
        /// While the search box has focus the form has no AcceptButton, so Return reaches
        /// TxtSearchBox_KeyDown instead of starting RUN.
        /// </summary>
        private void TxtSearchBox_Enter(object sender, EventArgs e)
        {
            // Save the original AcceptButton
            originalAcceptButton = this.AcceptButton;
            
            // Temporarily remove the AcceptButton property (assigning it to null)
            this.AcceptButton = null;
        }

        /// <summary>
        /// Restores the saved button; Enter always runs first, so the saved value is set before
        /// this reads it.
        /// </summary>
        private void TxtSearchBox_Leave(object sender, EventArgs e)
        {
            // Restore the original AcceptButton
            this.AcceptButton = originalAcceptButton; 
        }
    }
}
