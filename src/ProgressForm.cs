using System;
using System.Windows.Forms;

namespace TorleZo
{
    public partial class ProgressForm : Form
    {
        public ProgressForm() {
            InitializeComponent();
        }

        /// <summary>
        /// True once the cancel button was pressed, until the next Reset().
        /// </summary>
        public bool Canceled { get; private set; }

        public void Reset() {
            ProgressBar.Value = 0;
            Canceled = false;
        }

        /// <summary>
        /// May be called from any thread: the bar is updated on the dialog's own thread.
        /// </summary>
        public void UpdateProgress(int step, int totalStep, int progress, int total) {
            UpdateProgress(step * total + progress, total * totalStep);
        }

        public void UpdateProgress(int value, int maximum) {
            if(IsHandleCreated) {
                BeginInvoke((MethodInvoker)delegate {
                    ProgressBar.Maximum = maximum;
                    ProgressBar.Value = Math.Max(0, Math.Min(value, maximum));
                });
            }
        }

        /// <summary>
        /// May be called from any thread, so that ShowDialog returns on the dialog's own thread.
        /// </summary>
        public void CloseAsync() {
            if(IsHandleCreated) {
                BeginInvoke((MethodInvoker)delegate {
                    Close();
                });
            }
        }

        private void CancelButton_Click(object sender, EventArgs e) {
            Canceled = true;
        }
    }
}
