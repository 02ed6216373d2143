using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using System.Collections.Generic;
using AGI.STKObjects;


namespace StkImExTool
{
    public partial class Main_Form : Form
    {
        #region Member Variables
        StringCollection strCol;

        /// <summary>
        /// Stays null until attachment succeeds. Every STK command depends on it.
        /// </summary>
        AgStkObjectRoot agStkObjectRoot;

        private string SaveFileName = "settings.saved";
        private IList<string> comboboxDataSource;

        #endregion Member Variables

        public Main_Form()
        {
            // add windows forms components, initialize them
            InitializeComponent();
            
            // initialize the combobox 
            comboboxDataSource = new List<string>();

            // setup progressbar
            ProgressBar.Maximum = 1000000;
            // Maximum 1,000,000 with Step 1000 makes each PerformStep 0.1% of the bar. The fader
            // export takes two steps plus Increment(10000), so it reaches 12,000 (1.2%) before
            // ProfileConv drives the bar further.
            ProgressBar.Value = 0;
            ProgressBar.Step = 1000;

            // load old settings
            string settingsFile = Directory.GetCurrentDirectory() + "\\Output\\"+SaveFileName;
            if (!Directory.Exists(Path.GetDirectoryName(settingsFile))) { Directory.CreateDirectory(Path.GetDirectoryName(settingsFile)); }
            if (File.Exists(settingsFile))
            {
                // The file has to hold at least three lines, in the order FormClosing writes them:
                // import path, ephemeris export path, fader path.
                string[] loadedText = File.ReadAllLines(settingsFile);
                ImpFile_textBox.Text = loadedText[0];
                ExpEph_textBox.Text = loadedText[1];
                ExpFadProf_textBox.Text = loadedText[2];
            }
        }

        private void Main_Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // save last settings
            string settingsFile = Directory.GetCurrentDirectory() + "\\Output\\"+SaveFileName;
            if (!Directory.Exists(Path.GetDirectoryName(settingsFile))) { Directory.CreateDirectory(Path.GetDirectoryName(settingsFile)); }
            // The old file is removed first so the appends below write exactly three lines.
            // Otherwise lines would accumulate and the constructor would keep reading the oldest
            // three. File.Delete does not throw when the file is absent.
            File.Delete(settingsFile);
            File.AppendAllText(settingsFile, ImpFile_textBox.Text + "\n");
            File.AppendAllText(settingsFile, ExpEph_textBox.Text + "\n");
            File.AppendAllText(settingsFile, ExpFadProf_textBox.Text + "\n");
        }

        private void Import_button_Click(object sender, EventArgs e)
        {
            // reset the progress bar
            ProgressBar.Value = 0;
            if (File.Exists(ImpFile_textBox.Text))
            {
                try
                {
                    agStkObjectRoot.ExecuteCommand("SetState */" + ImpVehicle_comboBox.Text + " File \"" + ImpFile_textBox.Text + "\"");
                }
                catch
                {
                    SetStatus("Error: Import of ephemeris data failed");
                    return;
                }
                ProgressBar.Increment(ProgressBar.Maximum);
                SetStatus("Ephemeris successfully imported.");
            }
            else
            {
                SetStatus("Error: File to import does not exist.");
            } 
        }
        private void ImpBrowse_button_Click(object sender, EventArgs e)
        {
            OpenFileDialog FileDialog;
            FileDialog = new OpenFileDialog();
            FileDialog.Title = "Select Ephemeris File";
            string initDir;

            // Path.GetDirectoryName throws on an empty or malformed path, for example on first
            // start with an empty box. The dialog then opens at "c:".
            try
            {
                initDir = Path.GetDirectoryName(ImpFile_textBox.Text);
            }
            catch
            {
                initDir = "c:";
            }

            FileDialog.InitialDirectory = initDir;
            FileDialog.Filter = "STK Ephemeris File(*.e)|*.e";
            FileDialog.FilterIndex = 1;
            // RestoreDirectory puts the process working directory back after the dialog closes.
            // The settings file and the Output and Resource paths are all built from
            // Directory.GetCurrentDirectory(), so without this they would move to wherever the
            // user browsed.
            FileDialog.RestoreDirectory = true;

            if (FileDialog.ShowDialog() == DialogResult.OK)
            {
                ImpFile_textBox.Text = FileDialog.FileName;
            }
        }

        private void ExpEphBrowse_button_Click(object sender, EventArgs e)
        {
            SaveFileDialog FileDialog;
            FileDialog = new SaveFileDialog();
            FileDialog.Title = "Save Ephemeris File";
            string initDir;

            try
            {
                initDir = Path.GetDirectoryName(ExpEph_textBox.Text);
            }
            catch
            {
                initDir = "c:";
            }

            FileDialog.InitialDirectory = initDir;
            FileDialog.Filter = "STK Ephemeris File (*.e)|*.e";
            FileDialog.FilterIndex = 1;
            FileDialog.RestoreDirectory = true;

            if (FileDialog.ShowDialog() == DialogResult.OK) { ExpEph_textBox.Text = FileDialog.FileName; }
        }

        private void ExpFadProfBrowse_button_Click(object sender, EventArgs e)
        {
            SaveFileDialog FileDialog;
            FileDialog = new SaveFileDialog();
            FileDialog.Title = "Save Fader Profile File";
            string initDir;

            try
            {
                initDir = Path.GetDirectoryName(ExpFadProf_textBox.Text);
            }
            catch
            {
                initDir = "c:";
            }

            FileDialog.InitialDirectory = initDir;
            FileDialog.Filter = "SELTEZO Fader Profile (*.fad_udyn)|*.fad_udyn";
            FileDialog.FilterIndex = 1;
            FileDialog.RestoreDirectory = true;

            if (FileDialog.ShowDialog() == DialogResult.OK)
            {
                // The fader path must contain "000.fad_udyn", since ExpProf_button_Click rejects
                // anything else. "prof.fad_udyn" becomes "prof000.fad_udyn". A name that already
                // has it, or that has another extension, is kept unchanged.
                if (FileDialog.FileName.LastIndexOf("000.fad_udyn") == -1 && FileDialog.FileName.LastIndexOf(".fad_udyn") != -1)
                {
                    ExpFadProf_textBox.Text = FileDialog.FileName.Insert(FileDialog.FileName.LastIndexOf(".fad_udyn"), "000");
                }
                else
                {
                    ExpFadProf_textBox.Text = FileDialog.FileName;
                }
            }
        }

        private void ExpLoadScen_button_Click(object sender, EventArgs e)
        {
            // try to find open STK
            Type STKtype;
            Object STKAppObj = null;
            Bitmap bmp;
            try {
                // GetActiveObject throws when no instance registered as "STK9.Application" is
                // running. The LED then stays red and agStkObjectRoot keeps its previous value.
                STKAppObj = System.Runtime.InteropServices.Marshal.GetActiveObject( "STK9.Application");
            }
            catch
            {
                bmp = new Bitmap(Properties.Resources.reddot);
                pictureBox.Image = bmp;
                SetStatus("Error: Attachment to open STK scenario failed.");
                return;
            }

            // get STKObjectRoot
            STKtype = STKAppObj.GetType();
            // Personality2 is read late-bound because STKAppObj is only known as a COM object
            // here.
            agStkObjectRoot = (AgStkObjectRoot)STKtype.InvokeMember( "Personality2", System.Reflection.BindingFlags.GetProperty, null, STKAppObj, null );

            // update LED and status
            bmp = new Bitmap(Properties.Resources.greendot);
            pictureBox.Image = bmp;
            SetStatus("Attachment to STK scenario successful.");

            // set comboboxes
            string str = agStkObjectRoot.AllInstanceNamesToXML();
            // An empty filter string leaves only Application objects out of the list.
            strCol = GetObjectPathListFromInstanceNamesXml(str, ""); 
            ImpVehicle_comboBox.Items.Clear();
            ExpFrom_comboBox.Items.Clear();
            ExpTo_comboBox.Items.Clear();
            ExpRec_comboBox.Items.Clear();
            ExpTrans_comboBox.Items.Clear();

            string ReceiverSavedText = "";
            string TransmitterSavedText = "";
            string FirstSavedText = "";
            string SecondSavedText = "";
            foreach (string el in strCol)
            {
                string className = ClassNameFromObjectPath(el);
                // Scenario and chain objects are never offered. Receivers and transmitters go only
                // to their own boxes, and every other class is treated as a vehicle.
                if (className.ToLower() != "scenario" && className.ToLower() != "chain")
                {
                    // first sort out the special cases
                    if (className.ToLower() == "receiver")
                    {
                        ExpRec_comboBox.Items.Add(TruncatedObjectPath(el));
                        // Only the first receiver found becomes the default selection.
                        if (ReceiverSavedText == "") { ReceiverSavedText = TruncatedObjectPath(el); }
                        continue;
                    }
                    if (className.ToLower() == "transmitter")
                    {
                        ExpTrans_comboBox.Items.Add(TruncatedObjectPath(el));
                        if (TransmitterSavedText == "") { TransmitterSavedText = TruncatedObjectPath(el); }
                        continue;
                    }
                    
                    // if not the special cases, add the object to the comboboxes
                    ExpFrom_comboBox.Items.Add(TruncatedObjectPath(el));
                    ExpTo_comboBox.Items.Add(TruncatedObjectPath(el));
                    ImpVehicle_comboBox.Items.Add(TruncatedObjectPath(el));

                    // get the first two vehicle object paths which will be used as save text if available
                    if (FirstSavedText == "")
                    {
                        FirstSavedText = TruncatedObjectPath(el);
                    }
                    else if (SecondSavedText == "")
                    {
                        SecondSavedText = TruncatedObjectPath(el);
                    }
                }
            }

            // save either the first vehicle or selected text to the From target vehicle combobox
            ExpFrom_comboBox.SelectedItem = 0;
            // Text carries the default. If no vehicle was found, FirstSavedText is empty and the
            // placeholder text is cleared.
            ExpFrom_comboBox.Text = FirstSavedText;

            // save either the first vehicle or selected text to the import target vehicle combobox
            ImpVehicle_comboBox.SelectedItem = 0;
            ImpVehicle_comboBox.Text = FirstSavedText;

            // save either the second vehicle or selected text to the To target vehicle combobox
            if (SecondSavedText != "")
            {
                ExpTo_comboBox.SelectedItem = 1;
                ExpTo_comboBox.Text = SecondSavedText;
            }

            // save either the receiver (if there is one) or selected text to the Receiver object combobox
            if (ReceiverSavedText != "")
            {
                ExpRec_comboBox.SelectedItem = 0;
                ExpRec_comboBox.Text = ReceiverSavedText;
            }

            // save either the transmitter (if there is one) or selected text to the Transmitter object combobox
            if (TransmitterSavedText != "")
            {
                ExpTrans_comboBox.SelectedItem = 0;
                ExpTrans_comboBox.Text = TransmitterSavedText;
            }
        }

        private void ExpEph_button_Click(object sender, EventArgs e)
        {
            // reset the progress bar
            ProgressBar.Value = 0;

            string command;
            // Checkbox 0 exports the transmitting (From) vehicle, otherwise the To vehicle.
            if (ExpWhatEph0_checkBox.Checked == true)
            {
                command = "ExportDataFile */" + ExpFrom_comboBox.Text + " Ephemeris \"" + ExpEph_textBox.Text + 
                          "\" Type STK CoordSys Fixed CentralBody Earth InterpBoundaries Include";
            } 
            else
            {
                command = "ExportDataFile */" + ExpTo_comboBox.Text + " Ephemeris \"" + ExpEph_textBox.Text + 
                          "\" Type STK CoordSys Fixed CentralBody Earth InterpBoundaries Include";
            }

            try
            {
                agStkObjectRoot.ExecuteCommand(command);
            }
            catch
            {
                SetStatus("Error: Export of ephemeris data failed");
                return;
            }
            ProgressBar.Increment(ProgressBar.Maximum);
            SetStatus("Ephemeris successfully exported.");
        }

        private void ExpProf_button_Click(object sender, EventArgs e)
        {
            // reset the progress bar
            ProgressBar.Value = 0;

            // check if profile file string is valid
            if (ExpFadProf_textBox.Text.LastIndexOf("000.fad_udyn") == -1)
            {
                SetStatus("Error: Profile file name has to end with *000.fad_udyn.");
                return;
            }

            // define some strings
            string currDir = Directory.GetCurrentDirectory();
            string reportFile = currDir + "\\Output\\TempReport.txt";
            string reportStyle = currDir + "\\Resource\\FaderDataReportStyle.rst";

            // open report with access setting
            string command = "Access */" + ExpTrans_comboBox.Text + " */" + ExpRec_comboBox.Text + 
                             " FixedSampleStep 0.2 EventsBasedOnSamples On TimePeriod Scenario";
            // The access has to be computed before ReportCreate asks for the access report. Each
            // step returns on failure, so a report from an earlier run left in TempReport.txt is
            // not reached unless every step succeeded.
            try
            {
                agStkObjectRoot.ExecuteCommand(command);
            }
            catch
            {
                SetStatus("Error: While building fader profile, access could not be performed.");
                return;
            }
            ProgressBar.PerformStep();

            // load report setting
            command = "ReportStyle * Load \"" + reportStyle + "\"";
            try
            {
                agStkObjectRoot.ExecuteCommand(command);
            }
            catch
            {
                SetStatus("Error: While building fader profile, report style file missing.");
                return;
            }
            ProgressBar.PerformStep();

            // build report with style (which includes column of frequency data)
            command = "ReportCreate */" + ExpTrans_comboBox.Text + " Type Save Style \"FaderDataReportStyle\" " +
                      "File \"" + reportFile + "\" AccessObject */" + ExpRec_comboBox.Text;
            // The style named in this command is the one loaded from FaderDataReportStyle.rst in
            // the previous step. The report is written into Output, next to the settings file.
            try
            {
                agStkObjectRoot.ExecuteCommand(command);
            }
            catch
            {
                SetStatus("Error: Creation of fader profile failed.");
                return;
            }
            // 10000 is 1% of the bar.
            ProgressBar.Increment(10000);

            // this is to calculate the phase parameter and save it for the profile
            command = "Transmitter_RM */" + ExpTrans_comboBox.Text + " GetValue Model.Frequency";
            double frequency;
            try
            {
                AGI.STKUtil.IAgExecCmdResult execResult = agStkObjectRoot.ExecuteCommand(command);
                // The first line of the reply is split on single spaces. Parsing with the invariant
                // culture reads a '.' decimal point the same way on every Windows locale.
                string[] temp_arr = execResult[0].Split(' ');
                frequency = Convert.ToDouble(temp_arr[2], System.Globalization.CultureInfo.InvariantCulture) * 1e9; // the [2] is for Frequency in GHz, converted to Hz
            }
            catch
            {
                SetStatus("Error: While building fader profile, transmitter frequency could not be read.");
                return;
            }

            // now do the calculations with the fader profile conversion routines
            ProfileConv profConv = new ProfileConv(5e-10, ProgressBar); // 5e-10 is for for the sampling of the final profile
            // convert the report file into the proprietary fader profile file
            int error = profConv.ConvertReport(reportFile, ExpFadProf_textBox.Text, frequency);

            // evaluate the error value from calculation
            switch (error)
            {
                case 0:
                    ProgressBar.Value = ProgressBar.Maximum;
                    SetStatus("Fader profile successfully created."); //success
                    break;
                case 1:
                default:
                    SetStatus("Error: Calculation of fader profile failed."); //some issue with calculation and profile
                    break;
                case 2:
                    SetStatus("Error: Empty file name."); // file name error
                    break;
            }
        } // private void ExpProf_button_Click(object sender, EventArgs e)

        /// <summary>
        /// The two boxes mirror each other. Setting the other box fires its handler, which assigns
        /// this box the value it already has, so no further CheckedChanged is raised and the pair
        /// always ends with exactly one box checked.
        /// </summary>
        private void ExpWhatEph0_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // set checkboxes so that we can only check one at a time
            if (ExpWhatEph0_checkBox.Checked == true)
            {
                ExpWhatEph1_checkBox.Checked = false;
            }
            else
            {
                ExpWhatEph1_checkBox.Checked = true;
            }
        }

        private void ExpWhatEph1_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // set checkboxes so that we can only check one at a time
            if (ExpWhatEph1_checkBox.Checked == true)
            {
                ExpWhatEph0_checkBox.Checked = false;
            }
            else
            {
                ExpWhatEph0_checkBox.Checked = true;
            }
        }

        #region Helper Functions

        private StringCollection GetObjectPathListFromInstanceNamesXml(string objectListXml, string filterObjectClassName)
	    {
		    // Uses the supplied objectListXml (generated by a call to the AllInstanceNamesToXML method), the @path information is extracted and put into a StringCollection.
		    // By default the 'Application' is skipped as the object in the 'all object' path list.
		    // If the filter object class name is supplied then the objects of that type are excluded from the path list as well.

            StringCollection retCol = new StringCollection();

		    XmlDocument xmlDoc = new XmlDocument();
		    // With no resolver, nothing outside the supplied string is loaded while parsing.
		    xmlDoc.XmlResolver = null;
		    xmlDoc.LoadXml(objectListXml);
                
		    string xPathQuery = "//object[@class!='Application'";
		    if (filterObjectClassName.Length > 0)
			    xPathQuery += "&& @class!='" + filterObjectClassName + "'";

		    xPathQuery += "]/@path";
                          
		    XmlNodeList nodeList = xmlDoc.SelectNodes(xPathQuery);
		    foreach (XmlNode node in nodeList)
		    {
			    retCol.Add(node.InnerText);
		    }

            return retCol;
	    }

        /// <summary>
        /// Example: "Application/STK/Scenario/Scenario1/Satellite/Sat1" yields "Satellite". The
        /// same rule as ObjectPathWithoutName applies: the path needs at least one "/".
        /// </summary>
        private string ClassNameFromObjectPath(string objectPath)
        {
            string sObjectClass;

            // first strip off any trailing object name
            string sPathToClass = ObjectPathWithoutName(objectPath);

            int classStart = sPathToClass.LastIndexOf("/");

            if (classStart == -1)
            {
                // top level class, e.g. Application or Scenario
                sObjectClass = sPathToClass;
            }
            else
            {
                sObjectClass = sPathToClass.Substring(classStart + 1);
            }

            return sObjectClass;
        }

        private string ObjectPathWithoutName(string objectPath)
        {
            // strip away any trailing object name, i.e. get path to class
            int endOfPath = objectPath.LastIndexOf("/") + 1;
            // objectPath must contain a "/". With none, endOfPath is 0 and Substring gets length
            // -1. Example: "Scenario/Scenario1/Satellite/Sat1" gives
            // "Scenario/Scenario1/Satellite".
            string retPath = objectPath.Substring(0, endOfPath - 1);

            return retPath;
        }

        private string TruncatedObjectPath(string objectPath)
        {
            // truncates ObjectPath according to how I like to see the object path, 
            // e.g. SolidMotor/SolidMotor1
            string tpath = SimplifiedObjectPath(objectPath);
            tpath = tpath.Replace("*/", "");
            return tpath;
        }

        private string SimplifiedObjectPath(string objectPath)
        {
            // takes an object path like
            // Application/STK/Scenario/Scenario1/Satellite/Sat1
            // and returns
            // */Satellite/Sat1

            int scScope, pathEnd;
            scScope = objectPath.LastIndexOf("/Scenario/");
            if (scScope < 0)
            {
                // failed to find an instance of "Scenario"
                return objectPath;
            }

            pathEnd = objectPath.IndexOf("/", scScope + 10);
            if (pathEnd < 0) // was the last one
            {
                // failed to find the next instance of "/", so we can't simplify path
                // so just return the whole path
                return "*/";
            }
            else
            {
                // return simplified path
                return "*" + objectPath.Remove(0, pathEnd);
            }
        }

        /// <summary>
        /// Messages are kept newest first and capped at 10 entries. The list is rebound each time
        /// so the box shows the change, and Text is set afterwards so the newest message is
        /// displayed.
        /// </summary>
        private void SetStatus(string str)
        {
            // prepend time and day
            str = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss -- ") + str;

            // create new datasource for combobox
            comboboxDataSource.Insert(0,str);
            if (comboboxDataSource.Count > 10)
            {
                comboboxDataSource.RemoveAt(10);
            }
            BindingList<string> bindingList = new BindingList<string>(comboboxDataSource);
            Status_comboBox.DataSource = bindingList;
            Status_comboBox.Text = str;
        }

        #endregion Helper Functions

        private void Import_groupBox_Enter(object sender, EventArgs e)
        {

        }

        private void ExpFader_groupBox_Enter(object sender, EventArgs e)
        {

        }

        private void Main_Form_Load(object sender, EventArgs e)
        {

        }
    }
}
