// Stand-in for the COM interop assembly Interop.MSDASC (the OLE DB "Data Link" dialog), which
// can't be had off Windows: a small dialog that edits an ADODB connection's connection string.
using System.Windows.Forms;

namespace MSDASC
{
    public interface DataLinks
    {
        bool PromptEdit(ref object pADOConnection);
    }

    public class DataLinksClass : DataLinks
    {
        public bool PromptEdit(ref object pADOConnection)
        {
            ADODB.Connection connection = (ADODB.Connection)pADOConnection;
            using (Form form = new Form())
            {
                TextBox text = new TextBox { Text = connection.ConnectionString, Dock = DockStyle.Top };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
                form.Text = "Data Link Properties";
                form.ClientSize = new System.Drawing.Size(480, 90);
                form.Controls.AddRange(new Control[] { text, cancel, ok });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK) return false;
                connection.ConnectionString = text.Text;
                return true;
            }
        }
    }
}
