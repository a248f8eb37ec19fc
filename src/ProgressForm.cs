using System;
using System.Windows.Forms;

namespace TorleZo
{
    public partial class ProgressForm : Form
    {
        private bool closing_;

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
            closing_ = false;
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
                    closing_ = true;
                    Close();
                });
            }
        }

        private void CancelButton_Click(object sender, EventArgs e) {
            Canceled = true;
        }

        /// <summary>
        /// Closing by hand cancels like the button: the dialog stays until CloseAsync, once the
        /// conversion has stopped.
        /// </summary>
        private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e) {
            if(e.CloseReason == CloseReason.UserClosing && !closing_) {
                Canceled = true;
                e.Cancel = true;
            }
        }
    }
}
