/*
 * Tests for the main window: the form is built directly, not shown, and its private fields and
 * handlers are reached by reflection rather than through real input. The handlers are called with
 * the form itself as sender. The last test runs the real progress dialog modally on the test
 * thread. A worker task, a timer and handlers queued with BeginInvoke stand in for the conversion,
 * so the test can check how cancel, closing and the worker's end fit together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TorleZo;
using Xunit;

namespace TorleZo.Tests {
    /// <summary>
    /// Drives FormMain as Program.Main creates it; its private handlers are reached by reflection.
    /// Needs an X display.
    /// </summary>
    public class FormMainTests {
        private readonly FormMain form_ = new FormMain();

        /// <summary>
        /// Reads a private instance field by name. The name must match exactly, or GetField finds
        /// nothing.
        /// </summary>
        private static object Field(object owner, string name) {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private void Call(string handler, params object[] args) {
            typeof(FormMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form_, args);
        }

        /// <summary>
        /// The arguments start with Effect set to None, so any Copy that a test sees must have been
        /// set by the handler.
        /// </summary>
        private DragEventArgs Drop(string path) {
            var data = new DataObject(DataFormats.FileDrop, new string[] { path });
            return new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
        }

        [Fact]
        public void LoadSetsDefaults() {
            Call("FormMain_Load", form_, EventArgs.Empty);
            Assert.Equal(20, ((TrackBar)Field(form_, "OutputFPSTrackBar")).Value);
            Assert.Equal("出力FPS : 20", ((Label)Field(form_, "OutputFPS")).Text);
            Assert.Equal("540", ((TextBox)Field(form_, "WidthTextBox")).Text);
            Assert.Equal("65535", ((TextBox)Field(form_, "LoopTextBox")).Text);
            Assert.Equal(7, ((ComboBox)Field(form_, "ScaleComboBox")).SelectedIndex);
            Assert.False(((Button)Field(form_, "StartButton")).Enabled);
        }

        [Fact]
        public void DragEnterAcceptsFoldersAndMoviesOnly() {
            // Folders and movie files are accepted whatever the case of their extension, and
            // anything else is refused.
            foreach(string path in new string[] { Path.GetTempPath(), "clip.MP4", "clip.wmv", "notes.txt" }) {
                DragEventArgs e = Drop(path);
                Call("FormMain_DragEnter", form_, e);
                Assert.Equal(path == "notes.txt" ? DragDropEffects.None : DragDropEffects.Copy, e.Effect);
            }
        }

        [Fact]
        public void DropKeepsSortedImagesOrMovieAndEnablesStart() {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // A folder named like an image and the .jpeg and .txt files must all be left out of
            // the expected list.
            Directory.CreateDirectory(Path.Combine(dir, "sub.png"));
            foreach(string name in new string[] { "c.bmp", "A.tiff", "b.png", "d.jpg", "e.jpeg", "f.txt" }) {
                File.WriteAllText(Path.Combine(dir, name), "");
            }
            Call("FormMain_DragDrop", form_, Drop(dir));
            var expected = new List<string>();
            foreach(string name in new string[] { "A.tiff", "b.png", "c.bmp", "d.jpg" }) {
                expected.Add(Path.Combine(dir, name));
            }
            Assert.Equal(expected, (List<string>)Field(form_, "imagefiles_"));
            Assert.True(((Button)Field(form_, "StartButton")).Enabled);

            // Dropping a movie replaces a set of images, and dropping a folder afterwards clears
            // the movie again.
            Call("FormMain_DragDrop", form_, Drop("/videos/clip.mp4"));
            Assert.Equal("TorleZo - /videos/clip.mp4", form_.Text);
            Assert.Equal("/videos/clip.mp4", Field(form_, "moviefile_"));
            Assert.Null(Field(form_, "imagefiles_"));

            Call("FormMain_DragDrop", form_, Drop(dir));
            Assert.Null(Field(form_, "moviefile_"));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void KeepingInputFPSDisablesTheSlider() {
            var keep = (CheckBox)Field(form_, "SameFPSCheckBox");
            var slider = (TrackBar)Field(form_, "OutputFPSTrackBar");
            var label = (Label)Field(form_, "OutputFPS");
            keep.Checked = true;
            Assert.False(slider.Enabled || label.Enabled);
            keep.Checked = false;
            Assert.True(slider.Enabled && label.Enabled);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CancelInProgressDialogEndsItOnceTheWorkerStops(bool closedByHand) {
            // This is the dialog instance that FormMain keeps and reuses, not a new one.
            var dialog = (ProgressForm)Field(form_, "progressForm_");
            var bar = (ProgressBar)Field(dialog, "ProgressBar");
            bool stopped = false;
            typeof(FormMain).GetField("task_", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(form_, Task.Run(() => {
                    while(!dialog.Canceled) {
                        Thread.Sleep(10);
                    }
                    Thread.Sleep(300);
                    stopped = true;
                }));
            int value = -1, maximum = -1;
            bool timedOut = false;
            dialog.Shown += (sender, e) => {
                // Step 1 of 2, with 5 of 10 done, gives 1*10+5 = 15 out of 10*2 = 20.
                dialog.UpdateProgress(1, 2, 5, 10);
                // This is queued after the UpdateProgress BeginInvoke, so the bar has already been
                // updated when it is read here.
                dialog.BeginInvoke((MethodInvoker)delegate {
                    value = bar.Value;
                    maximum = bar.Maximum;
                    if(closedByHand) {
                        // Close raises FormClosing while closing_ is still false, so the handler
                        // refuses it and only sets Canceled, as a user's close would.
                        dialog.Close();
                    } else {
                        ((Button)Field(dialog, "CancelButton")).PerformClick();
                    }
                    // Period runs on the thread pool so that the dialog's thread keeps pumping
                    // messages. Any CloseAsync that Period makes can then run there.
                    ThreadPool.QueueUserWorkItem(state => form_.Period(null, null));
                });
            };
            // If nothing closes the dialog within 10 s, the timer sets timedOut and closes it, so
            // a hang fails the test instead of blocking it.
            using(new System.Threading.Timer(state => {
                timedOut = true;
                dialog.CloseAsync();
            }, null, 10000, Timeout.Infinite)) {
                // Reset clears Canceled and closing_ left over from earlier use of the dialog,
                // before it is shown modally.
                dialog.Reset();
                dialog.ShowDialog();
            }
            Assert.False(timedOut);
            Assert.True(stopped);
            Assert.Equal(15, value);
            Assert.Equal(20, maximum);
            Assert.True(dialog.Canceled);
        }
    }
}
