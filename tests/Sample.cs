using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Mono.Data.Sqlite;

namespace jaldatec.Tests
{
    // A working copy of stubs/sample (the server folder and the relational database made from its
    // script) in a temporary folder, which becomes the current folder so the data source finds it.
    internal class Sample
    {
        public readonly string Folder;
        public readonly string Server;

        public Sample(string extraSql = "")
        {
            string sample = Path.Combine(Root(), "stubs", "sample");
            // A new GUID per instance, so samples never share a folder.
            Folder = Path.Combine(Path.GetTempPath(), "ri-tool-" + Guid.NewGuid().ToString("N"));
            Server = Path.Combine(Folder, "server");
            Directory.CreateDirectory(Server);
            foreach (string file in Directory.GetFiles(Path.Combine(sample, "server")))
                File.Copy(file, Path.Combine(Server, Path.GetFileName(file)));
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(Folder, "relational.db")))
            {
                connection.Open();
                // The script and extraSql run as one command, so extraSql can add rows after the
                // sample's own.
                new SqliteCommand(File.ReadAllText(Path.Combine(sample, "relational.sql")) + extraSql, connection).ExecuteNonQuery();
            }
            // This is process-wide and stays set after the test.
            Environment.CurrentDirectory = Folder;
        }

        public static string Root()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        // Runs Program.GenerateThread as Main does after the connect dialog: dlg holds the options.
        // With dialog, as a run from the connect dialog: the Wait dialog shown, which starts it.
        public int Run(Action<ConnectDlg> options, string database = "Logistics", bool dialog = false)
        {
            Program.dlg = new ConnectDlg { server = Server, db = database };
            // Cleared first, so only what options sets is checked.
            Program.dlg.checkBoxMerchandiseLevels.Checked = false;
            options(Program.dlg);
            Program.server_name = Server;
            Program.db_name = database;
            // A run without the dialog behaves as one from command-line arguments.
            Program.arguments = !dialog;
            Program.server.Connect("Data Source=" + Server);
            Program.wait = new Wait();
            // ShowDialog blocks until the Wait dialog closes.
            if (dialog) Program.wait.ShowDialog(); else Program.GenerateThread();
            return (int)typeof(Program).GetField("result", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        // Runs it on a thread and returns the text of the error message box it shows, which it closes.
        public string RunError(Action<ConnectDlg> options, string database = "Logistics")
        {
            Thread run = new Thread(() => Run(options, database));
            run.Start();
            // 300 polls of 100 ms wait at most 30 seconds.
            for (int i = 0; i < 300 && run.IsAlive; i++)
            {
                Thread.Sleep(100);
                foreach (Form form in Application.OpenForms)
                {
                    if (form is Wait) continue;
                    foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                    {
                        string text = field.GetValue(form) as string;
                        // The message box is recognised by a private string field starting with
                        // "message:".
                        if (text == null || !text.StartsWith("message:")) continue;
                        // The form belongs to the run thread, so it is closed there; that lets the
                        // thread end before Join.
                        form.Invoke(new Action(form.Close));
                        run.Join();
                        return text;
                    }
                }
            }
            // Null when no message box appeared before the thread ended or time ran out.
            return null;
        }

        public XmlDocument Database(string id = "Logistics")
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(Server, id + ".xml"));
            return doc;
        }
    }
}
