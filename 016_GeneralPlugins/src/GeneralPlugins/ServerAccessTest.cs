/*
 * Runs a network reachability check, either against a computer the user names or against the
 * server behind each installed Zenvato data path, and writes every finding as text output. A modal
 * options dialog edits the ServerAccessOptions instance held by the test, and Execute then reads
 * that instance to choose its path. In ini mode each ini entry is examined in turn. A data path
 * that differs from its local form is probed for readability, its server is resolved through DNS,
 * pinged and summarised, and the local host's addresses and names are then compared. PingMachine,
 * PingIP and the display helpers format the results, and Execute reports true whatever it finds.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Net.Sockets;
using System.Management;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using DiagnosticTest;

namespace GeneralPlugins
{
    /// <summary>
    /// Modal dialog that edits the Options object handed to it. The caller must set Options before
    /// showing it, because the Load handler reads Options.CheckType at once.
    /// </summary>
    public class ServerAccessOptionsDlg : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_labelServerName;
        private System.Windows.Forms.RadioButton m_radiobuttonDifferentComputer;
        private System.Windows.Forms.RadioButton m_radiobuttonIniFile;
        private System.Windows.Forms.TextBox m_ServerNameOrIP;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// The caller sets this to an existing instance, and the dialog changes that instance in
        /// place. Cancel closes the dialog without touching it.
        /// </summary>
        public DiagnosticTest.ServerAccessOptions Options { get; set; }

        public ServerAccessOptionsDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on Load, after Options has been assigned, and mirrors the stored choice in the
        /// radio buttons.
        /// </summary>
        private void PingTest_Load(object sender, EventArgs e)
        {
            // The binding ties the text box's Enabled state to the different-computer radio
            // button, so the name field can be edited only while that button is checked.
            m_ServerNameOrIP.DataBindings.Add("Enabled", m_radiobuttonDifferentComputer, "Checked");
            // Any CheckType value not listed leaves the designer default in place, which is the
            // ini-file button checked.
            switch (Options.CheckType)
            {
                case DiagnosticTest.ServerAccessOptions.CheckOn.IniFileSpecifiedServer:
                    m_radiobuttonIniFile.Checked = true;
                    break;
                case DiagnosticTest.ServerAccessOptions.CheckOn.ServerIP:
                case DiagnosticTest.ServerAccessOptions.CheckOn.ServerName:
                    m_radiobuttonDifferentComputer.Checked = true;
                    m_ServerNameOrIP.Text = Options.ServerNameOrIPAddress;
                    break;
            }
        }

        /// <summary>
        /// The OK button has no DialogResult of its own, so the dialog closes only when this
        /// handler sets one. An invalid entry keeps it open.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            if (m_radiobuttonIniFile.Checked)
            {
                // For the ini-file choice, the options are put back through Reset before the
                // dialog closes with OK.
                Options.Reset();
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                // The input is trimmed, so " srv01 " is validated and stored as "srv01".
                string nameOrIp = m_ServerNameOrIP.Text.Trim();
                // The non-short-circuit | evaluates both checks, and the text is accepted if it
                // passes either the IP test or the computer-name test.
                if (DiagnosticTest.ServerAccessOptions.IsValidIP(nameOrIp) | DiagnosticTest.ServerAccessOptions.IsValidComputerName(nameOrIp))
                {
                    Options.ServerNameOrIPAddress = m_ServerNameOrIP.Text.Trim();
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;

                }
                else
                {
                    // Focus goes back to the text box so the user can correct the entry while the
                    // dialog stays open.
                    MessageBox.Show(this, "Please enter a valid Server Name or IP Address.", this.Text);
                    m_ServerNameOrIP.Select();
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose call; the base class
            // then disposes the form itself.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ServerNameOrIP = new System.Windows.Forms.TextBox();
            this.m_labelServerName = new System.Windows.Forms.Label();
            this.m_radiobuttonDifferentComputer = new System.Windows.Forms.RadioButton();
            this.m_radiobuttonIniFile = new System.Windows.Forms.RadioButton();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_ServerNameOrIP
            // 
            this.m_ServerNameOrIP.Location = new System.Drawing.Point(184, 112);
            this.m_ServerNameOrIP.Name = "m_ServerNameOrIP";
            this.m_ServerNameOrIP.Size = new System.Drawing.Size(156, 20);
            this.m_ServerNameOrIP.TabIndex = 5;
            // 
            // m_labelServerName
            // 
            this.m_labelServerName.AutoSize = true;
            this.m_labelServerName.Location = new System.Drawing.Point(40, 115);
            this.m_labelServerName.Name = "m_labelServerName";
            this.m_labelServerName.Size = new System.Drawing.Size(138, 13);
            this.m_labelServerName.TabIndex = 2;
            this.m_labelServerName.Text = "Server Name or IP Address:";
            // 
            // m_radiobuttonDifferentComputer
            // 
            this.m_radiobuttonDifferentComputer.AutoSize = true;
            this.m_radiobuttonDifferentComputer.Location = new System.Drawing.Point(25, 72);
            this.m_radiobuttonDifferentComputer.Name = "m_radiobuttonDifferentComputer";
            this.m_radiobuttonDifferentComputer.Size = new System.Drawing.Size(120, 17);
            this.m_radiobuttonDifferentComputer.TabIndex = 1;
            this.m_radiobuttonDifferentComputer.TabStop = true;
            this.m_radiobuttonDifferentComputer.Text = "A different computer";
            this.m_radiobuttonDifferentComputer.UseVisualStyleBackColor = true;
            // 
            // m_radiobuttonIniFile
            // 
            this.m_radiobuttonIniFile.AutoSize = true;
            this.m_radiobuttonIniFile.Checked = true;
            this.m_radiobuttonIniFile.Location = new System.Drawing.Point(25, 40);
            this.m_radiobuttonIniFile.Name = "m_radiobuttonIniFile";
            this.m_radiobuttonIniFile.Size = new System.Drawing.Size(297, 17);
            this.m_radiobuttonIniFile.TabIndex = 0;
            this.m_radiobuttonIniFile.TabStop = true;
            this.m_radiobuttonIniFile.Text = "The computer from the data path in the Zenvato or Sage 50 INI file";
            this.m_radiobuttonIniFile.UseVisualStyleBackColor = true;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Location = new System.Drawing.Point(113, 141);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 1;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(194, 141);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 2;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(285, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Which computer do you want to run the access check on?";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(40, 92);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(214, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Enter either a server name or an IP address.";
            // 
            // ServerAccessOptionsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(382, 176);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_ServerNameOrIP);
            this.Controls.Add(this.m_labelServerName);
            this.Controls.Add(this.m_radiobuttonIniFile);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_radiobuttonDifferentComputer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServerAccessOptionsDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.PingTest_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
    
    /// <summary>
    /// Class used to check a Server access level
    /// </summary>
    public class ServerAccessTest : DiagnosticTest.ZenvatoDiagnosticTestBase, DiagnosticTest.IDiagnosticTest
    {
        #region Private fields

        /// <summary>
        /// One options object lives for the life of the test. SetOptions hands it to the dialog and
        /// Execute reads it, so choices carry over between runs.
        /// </summary>
        private DiagnosticTest.ServerAccessOptions _userOptions = new DiagnosticTest.ServerAccessOptions();

        // Count of ping packets
        private const int PING_TRIES = 4;

        #endregion

        #region Public Properties

        /// <summary>
        /// Name of the Test
        /// </summary>
        public string Name
        {
            get { return "Server Access Check"; }
        }

        /// <summary>
        /// Description of the test
        /// </summary>
        public string Description
        {
            get { return "If on a network, notify the user if the server can be accessed."; }
        }

        /// <summary>
        /// Test category
        /// </summary>
        public string Category
        {
            get { return "Network Access"; }
        }

        /// <summary>
        /// Versions of Zenvato on which the test can run
        /// </summary>
        public IEnumerable<string> Releases
        {
            get { return StandardReleases; }
        }

        /// <summary>
        /// Zenvato Products on which the test can run
        /// </summary>
        public IEnumerable<string> Products
        {
            get { return new List<string>() { }; }
        }

        /// <summary>
        /// Versions of OperatingSystem on which the test can run
        /// </summary>
        public IEnumerable<string> OperatingSystems
        {
            get { return StandardOperatingSystems; }
        }

        /// <summary>
        /// Version of this test
        /// </summary>
        public string Version
        {
            get { return "1.0"; }
        }

        #endregion

        #region IDiagnosticTest Interface

        /// <summary>
        /// Indicate if the class has options 
        /// </summary>
        public override bool HasOptions
        {
            get { return true; }
        }

        /// <summary>
        /// Set options for the test
        /// </summary>
        public override void SetOptions()
        {
            // The dialog is disposed on leaving the using block. Its result is not checked,
            // because any accepted change has already been written into _userOptions.
            using (ServerAccessOptionsDlg dlg = new ServerAccessOptionsDlg())
            {
                dlg.Text = this.Name + " Options";
                // This passes the reference, so edits made in the dialog stay in this test.
                dlg.Options = _userOptions;
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Execute a test and return true if no problems were found
        /// testing for network access by pinging a machine by name and
        /// then by IP (if found)
        /// </summary>
        /// <returns>bool - true if success</returns>
        public bool Execute()
        {
            try
            {
                // Any mode other than the ini-file one pings the stored name or address directly
                // and skips the data path analysis.
                if (_userOptions.CheckType != DiagnosticTest.ServerAccessOptions.CheckOn.IniFileSpecifiedServer)
                {
                    PingMachine(_userOptions);
                }
                else
                {
                    // Set the server name in the _userOptions
                    if (ZenvatoIniInfoList.Count > 0)
                    {
                        // Each discovered ini file is reported on its own, starting with its
                        // program group.
                        foreach (ZenvatoIniInfo iniInfo in ZenvatoIniInfoList)
                        {
                            WriteLine();
                            WriteFormatLine("Installed Version: {0}", iniInfo.ProgramGroup);

                            // Print the test results
                            if (String.IsNullOrEmpty(iniInfo.DataPath))
                            {
                                // An entry without a data path is reported, and the loop moves on
                                // to the next entry.
                                WriteFormatLine("Error: DATAPATH tag not found in the Zenvato or Sage 50 INI file.");
                            }
                            
                            else
                            {
                                // Check firstly if the data path is a network path
                                if (iniInfo.DataPath != iniInfo.LocalDataPath)
                                {
                                    // Than check if the we have access to the network Shared folder
                                    if (Directory.Exists(iniInfo.DataPath))
                                    {
                                        // Now try to check if is network permission to the path 
                                        try
                                        {
                                            // Creates a new instance of the DirectoryInfo class
                                            // and gets the list of files in the Directory, if we don't hav permissions
                                            // it throws an exception
                                            DirectoryInfo serverFilesInfo = new DirectoryInfo(iniInfo.DataPath);
                                            // GetFiles is the real access probe. Without rights it
                                            // throws, and the catch blocks below print the folder
                                            // permissions and continue with the next entry.
                                            FileInfo[] serverFiles = serverFilesInfo.GetFiles();

                                            // When the folder holds no files, nothing more is
                                            // printed for this entry, not even the local
                                            // information.
                                            if (serverFiles.Length != 0)
                                            {
                                                // If we didn't  throw an exception we have network access to the 
                                                // folder so we get the server name using 
                                                String serverName = FileSystemUtilities.GetServerNameForPath(iniInfo.DataPath);
                                                // If no server name can be derived from the path,
                                                // the server block is skipped, but the local
                                                // information still follows.
                                                if (serverName != String.Empty)
                                                {
                                                    // UNCPath starts empty and is filled through the ref
                                                    // argument.
                                                    string UNCPath = String.Empty;
                                                    FileSystemUtilities.GetUniversalName(iniInfo.DataPath, ref UNCPath);

                                                    // A DNS failure here throws SocketException. Only
                                                    // the outer handler catches it, which ends the whole
                                                    // ini loop with "Host not found".
                                                    IPAddress[] serverIpAddress = Dns.GetHostAddresses(serverName);
                                                    WriteLine("Server Information:");
                                                    WriteFormatLine("   Server Name: {0} ", serverName);
                                                    WriteFormatLine("   UNC path: {0} ", UNCPath);

                                                    // Search server ip addresses
                                                    WriteLine("   Ip Addresses:");
                                                    // Only the IPv4 results are printed, although every
                                                    // address was resolved.
                                                    displayIpAddresses(serverIpAddress);

                                                    // PingMachine reads the target back from this same
                                                    // object, and the assigned name stays in
                                                    // _userOptions after Execute returns.
                                                    _userOptions.ServerNameOrIPAddress = serverName;
                                                    PingMachine(_userOptions);

                                                    // Now access produces a .loc and an .txt file that we need to retrieve

                                                    string[] listOfFiles = { UNCPath + "~PVSW~.LOC", UNCPath + "GWPreference.txt" };
                                                    // Each file that exists is read line by line;
                                                    // missing files are skipped without a message.
                                                    displayFileInformation(listOfFiles);
                                                }

                                                WriteLine();
                                                WriteLine("Local Information:");

                                                // Get the computer's host name.
                                                string hostName = Dns.GetHostName();

                                                // Get the local computer's IP addresses.
                                                IPAddress[] IpAddress = Dns.GetHostAddresses(hostName);

                                                // Now look on our IP interfaces .
                                                // if we can perform a Ping on an interface localhost and
                                                // the server are located on the same machine.

                                                bool localServer = false;
                                                // Every unicast address on every adapter is tested,
                                                // including loopback and adapters that are down.
                                                // IpAddress here holds the addresses of the local
                                                // host name, not of the server.
                                                foreach (NetworkInterface NIC in NetworkInterface.GetAllNetworkInterfaces())
                                                {
                                                    foreach (IPAddressInformation uniCast in NIC.GetIPProperties().UnicastAddresses)
                                                    {

                                                        //Checkif ip from NIC is equal to any ipAdresses from any servers in the networke
                                                        if (compareIpList(IpAddress, uniCast.Address))
                                                        {
                                                            // There is no break, so the scan continues and
                                                            // compareIpList prints every match it finds.
                                                            localServer = true;  // On the same localServer/localWorkStation 
                                                        }
                                                    }
                                                }

                                                // Environment.MachineName is the NetBIOS name, which
                                                // can differ from the DNS host name, for example
                                                // when the DNS name is longer than 15 characters.
                                                string netBiosMachineName = Environment.MachineName;

                                                // The names are compared without regard to case.
                                                // Only a mismatch triggers the permission listing
                                                // for the data path; equal names just print both.
                                                if (localServer == true)
                                                {
                                                    //Works Ping the same machine and can aceess 
                                                    if (String.Compare(netBiosMachineName, hostName, true) != 0)
                                                    {
                                                        // Means both servers are located in the same machine
                                                        // and have access to the shared networking foldes/file
                                                        ReadFolderPermissions(iniInfo.DataPath);
                                                        WriteLine("NetBiosMachineName differ from DnsMachineName");
                                                        WriteFormatLine("   NetBiosMachineName: {0} ", netBiosMachineName);
                                                        WriteFormatLine("   DnsMachineName: {0} ", hostName);
                                                    }
                                                    else
                                                    {
                                                        WriteLine("NetBiosMachineName equal to DnsMachineName");
                                                        WriteFormatLine("   NetBiosMachineName: {0} ", netBiosMachineName);
                                                        WriteFormatLine("   DnsMachineName: {0} ", hostName);
                                                    }
                                                }
                                                else
                                                {
                                                    // This means we havent ping the server but we can read/write on the shared folders
                                                    WriteFormatLine("NetBiosMachineName: {0} ", netBiosMachineName);
                                                    // With no local address match the folder listing
                                                    // still succeeded, so the data path's access rules
                                                    // are printed.
                                                    ReadFolderPermissions(iniInfo.DataPath);

                                                }
                                            }
                                        }
                                        catch (SecurityException)
                                        {
                                            // An access failure prints the folder's access rules,
                                            // and continue moves straight to the next ini entry.
                                            WriteLine("Access is denied ");
                                            ReadFolderPermissions(iniInfo.DataPath);
                                            continue;
                                        }
                                        catch (UnauthorizedAccessException)
                                        {
                                            WriteLine("Access is denied ");
                                            ReadFolderPermissions(iniInfo.DataPath);
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        // ReadFolderPermissions repeats the existence check, so
                                        // for a missing folder it prints its own not-found error
                                        // and returns false.
                                        WriteFormatLine("You cannot access path: {0} location", iniInfo.DataPath);
                                        ReadFolderPermissions(iniInfo.DataPath);
                                    }
                                }
                                // Transaction Server running on the same server as data path
                                else
                                {
                                    // When DataPath equals LocalDataPath, no server probing is
                                    // attempted for this entry.
                                    WriteLine("A network environment could not be detected");
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when neither search folder yields a matching ini file.
                        WriteLine("A Zenvato or Sage 50 data path could not be detected. Click Options to choose a folder manually");
                    }
                }
            }
            catch (System.Net.Sockets.SocketException)
            {
                // Catches DNS failures from the ini branch; failures inside PingMachine are
                // handled there. Other exception types are not caught here.
                WriteLine("Host not found");
            }
            // The result is always true. Findings go to the output text, not to the return value.
            return true;
        }

        /// <summary>
        /// Resolves the target from the options and pings it. A server name takes priority over an
        /// IP address, and if neither is set nothing is printed.
        /// </summary>
        public void PingMachine(DiagnosticTest.ServerAccessOptions optionsInformation)
        {
            // Set first so that an error message still names the target when resolution fails
            // before serverName is reassigned.
            string serverName = optionsInformation.ServerNameOrIPAddress;
            try
            {
                if (!string.IsNullOrEmpty(optionsInformation.ServerName))
                {
                    // We are runnning from server 2 Workstation 
                    // Running the test specifiin the name of a server on the network 
                    // DataPath = "Server Name" + Path or "Host Name"

                    // Get the IP addresses of the source host specified in the server options
                    IPAddress[] remoteTestHostIPAddress = Dns.GetHostAddresses(optionsInformation.ServerName);
                    serverName = optionsInformation.ServerName;

                    // For displaying purposes
                    foreach (IPAddress address in remoteTestHostIPAddress)
                    {
                        // IPv6 link-local, multicast and site-local addresses are skipped. IPv4
                        // addresses and all other IPv6 addresses are each pinged PING_TRIES times.
                        if (!address.IsIPv6LinkLocal && !address.IsIPv6Multicast && !address.IsIPv6SiteLocal)
                        {
                            PingIP(serverName, address.ToString());
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(optionsInformation.ServerIPAddress))
                {
                    // A reverse DNS lookup supplies a display name. If it fails, the
                    // SocketException is reported below and no ping is sent.
                    serverName = Dns.GetHostEntry(optionsInformation.ServerIPAddress).HostName;
                    PingIP(serverName, optionsInformation.ServerIPAddress);
                }
            }
            catch (SocketException ex)
            {
                WriteFormatLine("Test failed on \"{0}\" - {1}", serverName, ex.Message);
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Sends PING_TRIES echo requests to one address and prints one line per reply, in a style
        /// like the ping command.
        /// </summary>
        public void PingIP(string serverName, string ipAddress)
        {
            WriteLine();
            WriteFormatLine("Server access check for: {0} ({1})", serverName, ipAddress);

            try
            {
                // Now ping the IP address
                for (int i = 0; i < PING_TRIES; i++)
                {
                    // A new builder and a new Ping are created for each try.
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    Ping pingSender = new Ping();

                    // Uses the Ping.Send overload with its default timeout and buffer. A timeout
                    // comes back as a status, not as an exception.
                    PingReply reply = pingSender.Send(ipAddress);
                    if (reply.Status == IPStatus.Success)
                    {
                        sb.Append("   Ping succeded. Reply:");
                        sb.Append(String.Format(" bytes={0}", reply.Buffer.Length));
                        sb.Append(" Time");
                        // A round trip of 0 ms prints as "Time<1ms"; 12 ms prints as "Time=12ms".
                        if (reply.RoundtripTime <= 0)
                            sb.Append("<1");
                        else
                            sb.Append(String.Format("={0}", reply.RoundtripTime));
                        sb.Append("ms");
                        // TTL is appended only when the reply carries options.
                        if (reply.Options != null)
                            sb.Append(String.Format(" TTL={0}", reply.Options.Ttl));
                    }
                    else
                    {
                        // Statuses other than Success, such as TimedOut, are printed by their enum
                        // name.
                        sb.Append("   Ping failed with code: ");
                        sb.Append(reply.Status.ToString());
                    }
                    WriteLine(sb.ToString());
                    
                }
            }
            catch (PingException ex)
            {
                // A PingException ends the remaining tries, because the try wraps the whole loop.
                // Its inner exception's message is printed.
                WriteLine(ex.InnerException.Message);
            }
        }

        /// <summary>
        /// Returns true if any IPv4 entry in the list equals the interface address. IPv6 on either
        /// side never matches.
        /// </summary>
        public bool compareIpList(IPAddress[] ipList, IPAddress networkInterfaceIp)
        {
            bool returnValue = false;
            foreach (IPAddress ip in ipList)
            {

                if (ip.AddressFamily == AddressFamily.InterNetwork && networkInterfaceIp.AddressFamily == AddressFamily.InterNetwork)
                {
                    if (ip.Equals(networkInterfaceIp))
                    {
                        WriteFormatLine("The IPv4 address: {0} is equal to : {1}", ip.ToString(), networkInterfaceIp.ToString());
                        // The loop does not stop at the first hit, so duplicate addresses in the
                        // list each print a line.
                        returnValue = true;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Prints only IPv4 entries, so a list holding only IPv6 addresses prints nothing.
        /// </summary>
        public void displayIpAddresses(IPAddress[] ipList)
        {
            // Display only ipv4 addresses
            foreach (IPAddress ip in ipList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    WriteFormatLine("   The IPv4 address is : {0}", ip.ToString());
                }
            }
        }

        /// <summary>
        /// Prints the content of each listed file that exists, one labelled output line per file
        /// line.
        /// </summary>
        public void displayFileInformation(string[] listOfFiles)
        {
            WriteLine();

            foreach (string path in listOfFiles)
            {
                // if the file exists open it
                FileInfo storedFile = new FileInfo(path);
                if (storedFile.Exists)
                {
                    // OpenText reads the file as UTF-8, and the using block closes the reader even
                    // if writing the output throws.
                    using (StreamReader readTransferFile2 = storedFile.OpenText())
                    {
                        string nextLines = string.Empty;
                        while ((nextLines = readTransferFile2.ReadLine()) != null)
                        {
                            // The header is repeated for every line, and every line is labelled
                            // "Server Name" whatever it contains. An empty file prints nothing.
                            WriteFormatLine("   Information from {0}:", path);
                            WriteFormatLine("   Server Name:{0}", nextLines);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
