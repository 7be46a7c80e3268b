/*
 * Lets the user enter a server and database, connects the shared Program.server to them through
 * the MSOLAP provider, and keeps the values that connected in server and db.
 */
using System;
using System.Windows.Forms;

namespace jaldatec
{
    public partial class ConnectDlg : Form
    {
        public string server = "";
        public string db = "";

        public ConnectDlg()
        {
            InitializeComponent();
        }

        private void ConnectDlg_Load(object sender, EventArgs e)
        {
            textBoxServer.Text = server;
            textBoxDatabase.Text = db;
        }

        // Connects Program.server to the server; on an error the dialog stays open.
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // An open connection is closed first, so if Connect then throws, Program.server is
                // left disconnected, not on its old database.
                if (Program.server.Connected) Program.server.Disconnect();
                Program.server.Connect("Provider=MSOLAP;Data Source=" + textBoxServer.Text + ";Initial Catalog=" + textBoxDatabase.Text);
                // Set only after Connect returns, so a failed attempt keeps the last values that
                // worked for the next showing.
                server = textBoxServer.Text;
                db = textBoxDatabase.Text;
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout bij verbinden", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
