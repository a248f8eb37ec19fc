/*
 * Minimal text prompt; OK and Cancel close it with their DialogResult, and InputText returns the
 * typed text.
 */
using System.Windows.Forms;

namespace TorleZo
{
    public partial class InputForm : Form
    {
        public InputForm() {
            InitializeComponent();
        }
        

        public string InputText {
            get {
                return InputTextBox.Text;
            }
        }

        

    }
}
