using System;
using System.Threading;
using System.Windows.Forms;

namespace jaldatec
{
    public partial class Wait : Form
    {
        public Wait()
        {
            InitializeComponent();
        }

        private void Wait_Shown(object sender, EventArgs e)
        {
            Program.thread = new Thread(Program.GenerateThread);
            Program.thread.SetApartmentState(ApartmentState.STA);
            Program.thread.Start();
            timerDone.Start();
        }

        // Closes the dialog once the run has ended, also where it ended without Done
        // (the data link dialog cancelled).
        private void timerDone_Tick(object sender, EventArgs e)
        {
            if (Program.thread.IsAlive) return;
            timerDone.Stop();
            Close();
        }

        // Called from Program.thread: shows what the run is doing.
        public void Message(string message)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(Message), message);
                return;
            }
            labelMessage.Text = message;
        }

        // Called from Program.thread when the run has ended.
        public void Done()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(Done));
                return;
            }
            Close();
        }
    }
}
