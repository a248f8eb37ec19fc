/*
 * Lets the user drop a movie file or a folder of images, gathers the conversion settings from the
 * panel controls, and hands both to a MovieToGif instance for one run. DragEnter and DragDrop set
 * either moviefile_ or imagefiles_, never both, and enable Start. StartButton_Click rebuilds the
 * native converter, pushes the settings and inputs, asks for an output path, then runs the
 * conversion on a Task while a modal ProgressForm is shown. A one-second timer copies the
 * converter's counters into that dialog, forwards its cancel flag and closes it when the task
 * ends. ExitConvert then clears the inputs, so the next run needs a new drop.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorleZo {
    public partial class FormMain : Form {
        /// <summary>
        /// One converter reused across runs; StartButton_Click deletes and recreates its native
        /// handle on every click.
        /// </summary>
        private MovieToGif converter_;
        /// <summary>
        /// Inputs from the last drop: handleFiles sets the image list and nulls the movie, and
        /// handleMovieFile does the reverse.
        /// </summary>
        private List<string> imagefiles_;
        private string moviefile_;
        /// <summary>
        /// True from the start of a run until ExitConvert; both drag handlers return early while it
        /// is set.
        /// </summary>
        private bool progressing_;
        private ProgressForm progressDialog_;
        private ProgressForm progressForm_;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so Period runs off the UI
        /// thread.
        /// </summary>
        private System.Timers.Timer timer_;
        /// <summary>
        /// Worker running startConvert; null until the first run, and checked by Period for
        /// completion.
        /// </summary>
        private Task task_;

        public FormMain() {
            InitializeComponent();
            progressForm_ = new ProgressForm();
            task_ = null;
            timer_ = new System.Timers.Timer();
            timer_.Elapsed +=new System.Timers.ElapsedEventHandler(this.Period);
            timer_.Interval = 1000;
            // AutoReset keeps Period ticking each second until Period itself stops the timer.
            timer_.AutoReset = true;
            converter_ = new MovieToGif();
            imagefiles_ = null;
            moviefile_ = null;
            progressing_ = false;
        }

        /// <summary>
        /// Sets Copy only when some dropped path ends in .mp4 or .wmv, in any letter case, or is an
        /// existing folder. Otherwise the effect stays None and the drop is refused, so DragDrop
        /// only sees drops that passed this check.
        /// </summary>
        private void FormMain_DragEnter(object sender, DragEventArgs e) {
            if(progressing_) {
                return;
            }
            if(e.Data.GetDataPresent(DataFormats.FileDrop)) {
                string[] filenames
                    = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach(string name in filenames) {
                    // The extension runs from the last dot, so "clip.MP4" gives ".mp4"; a name
                    // with no dot gives an empty string and can pass only as a folder.
                    int extindex = name.LastIndexOf(".");
                    string ext = "";
                    if(extindex >= 0) {
                        ext = name.Substring(extindex).ToLower();
                    }

                    if(ext.Equals(".mp4") || ext.Equals(".wmv")) {
                        e.Effect = DragDropEffects.Copy;
                        return;
                    }

                    if(System.IO.Directory.Exists(name)) {
                        e.Effect = DragDropEffects.Copy;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// While the task runs, copies the converter's step and progress counters into the dialog
        /// each tick. Once the task is complete, or if no task was ever started, it closes the
        /// dialog and stops the timer, which lets ShowDialog in StartButton_Click return.
        /// </summary>
        public void Period(object sender, System.Timers.ElapsedEventArgs e) {
            if(task_ != null && !task_.IsCompleted) {
                progressForm_.UpdateProgress(converter_.step, converter_.totalStep,
                                             converter_.progress, converter_.total);
                // The cancel flag is copied on every tick, so the converter sees a cancel within
                // about one second. The dialog closes only once the worker has stopped, so no new
                // run can delete the handle it still uses.
                converter_.cancel = progressForm_.Canceled;
                if(progressForm_.Canceled) {
                    task_.Wait();
                    progressForm_.CloseAsync();
                    timer_.Stop();
                }
            } else {
                progressForm_.CloseAsync();
                timer_.Stop();
            }
        }

        private void FormMain_DragDrop(object sender, DragEventArgs e) {
            if(progressing_) {
                return;
            }
            string[] filenames
                    = (string[])e.Data.GetData(DataFormats.FileDrop);

            // Only the first dropped path that DragEnter accepts is used, and any path that is not
            // a folder is treated as a movie.
            string filename = Array.Find(filenames, name => System.IO.Directory.Exists(name)
                || name.ToLower().EndsWith(".mp4") || name.ToLower().EndsWith(".wmv"));
            if(System.IO.Directory.Exists(filename)) {
                handleFiles(filename);
            } else {
                handleMovieFile(filename);
            }
        }

        private void handleFiles(string dir) {
            this.Text = "TorleZo - " +dir;
            // GetFiles lists only the folder's direct files, not subfolders. The ordinal,
            // case-insensitive sort sets the frame order: "frame10.png" comes before "frame2.png"
            // because '1' precedes '2', so numeric order holds only for zero-padded names.
            string[] files = System.IO.Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            // The list is rebuilt on each drop and replaces an earlier movie. An empty list still
            // enables Start, and the conversion then has no input.
            moviefile_ = null;
            imagefiles_ = new List<string>();
            foreach(string file in files) {
                if(System.IO.File.GetAttributes(file) != System.IO.FileAttributes.Directory) {
                    int extindex = file.LastIndexOf(".");
                    string ext = "";
                    if(extindex >= 0) {
                        ext = file.Substring(extindex).ToLower();
                        // Keeps only .png, .jpg, .tiff and .bmp, compared in lower case, in sorted
                        // order.
                        if(ext.Equals(".png") || ext.Equals(".jpg")
                        || ext.Equals(".tiff") || ext.Equals(".bmp")) {
                            imagefiles_.Add(file);
                        }
                    }
                } 
            }

            EnableConvert();
        }

        private void handleMovieFile(string file) {
            this.Text = "TorleZo - " + file;
            moviefile_ = file;
            imagefiles_ = null;
            EnableConvert();
        }

        /// <summary>
        /// Reads every setting before touching the converter, then rebuilds it: delete frees the
        /// previous run's handle and create makes a fresh one, so earlier inputs do not carry over.
        /// The setters and addInputFile must come after create, because MovieToGif ignores them
        /// while no handle exists.
        /// </summary>
        private void StartButton_Click(object sender, EventArgs e) {
            int FPS = OutputFPSTrackBar.Value;
            int filter = ScaleComboBox.SelectedIndex;
            bool keepFPS = SameFPSCheckBox.Checked;
            int loop = 0;
            // Text that does not parse falls back to the same values FormMain_Load writes, 65535
            // loops and a width of 540.
            if(!int.TryParse(LoopTextBox.Text, out loop)) {
                loop = 65535;
            }
            int width = 0;
            if(!int.TryParse(WidthTextBox.Text, out width)) {
                width = 540;
            }
            bool frameblend = FrameBlendCheckBox.Checked;
            bool inwidth = InputWidthCheckBox.Checked;
            converter_.delete();
            if(!converter_.create()) {
                MessageBox.Show("使用期限切れです。新しいバージョンをダウンロードしてください。",
                                "エラー",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }

            converter_.fps = FPS;
            converter_.filter = filter;
            converter_.loopCount = loop;
            converter_.width = width;
            converter_.frameBlend = frameblend;
            converter_.inputWidth = inwidth;
            converter_.inputFPS = keepFPS;

            // Images take priority when a list exists; with an empty list or no drop at all, no
            // input is added.
            if(imagefiles_ != null && imagefiles_.Count > 0) {
                foreach(string file in imagefiles_) {
                    converter_.addInputFile(file);
                }
            } else if(moviefile_ != null) {
                converter_.addInputFile(moviefile_);
            }

            // Cancelling the save dialog skips the run but still reaches ExitConvert, so the
            // dropped input is discarded.
            if(GifSaveFileDialog.ShowDialog() == DialogResult.OK) {
                StartButton.Enabled = false;
                progressing_ = true;

                progressForm_.Reset();
                // The task starts before the timer, and ShowDialog blocks this handler until
                // Period closes the dialog.
                task_ = Task.Factory.StartNew(() => {
                    converter_.startConvert(GifSaveFileDialog.FileName);
                });
                timer_.Start();
                progressForm_.ShowDialog(this);
            }
            ExitConvert();
        }

        /// <summary>
        /// Runs after every Start click. Start stays disabled until the next drop calls
        /// EnableConvert.
        /// </summary>
        private void ExitConvert() {
            progressing_ = false;
            moviefile_ = null;
            imagefiles_ = null;
            this.Text = "TorleZo";
            StartButton.Enabled = false;
        }

        public int Progress(int step, int totalStep, int progress, int total) {
            return UpdateProgress(step, totalStep, progress, total);
        }

        /// <summary>
        /// Folds the two-level counters into one fraction: step 1 of 3 with progress 50 of 100
        /// gives 1*100+50 = 150 out of 100*3 = 300. Returns 0 when the dialog was cancelled and 1
        /// otherwise, including when no dialog is set.
        /// </summary>
        private int UpdateProgress(int step, int totalStep, int progress, int total) {
            if(progressDialog_ != null) {
                progressDialog_.UpdateProgress(step * total + progress, total*totalStep);
                if(progressDialog_.Canceled) {
                    return 0;
                } else {
                    return 1;
                }
            }
            return 1;
        }

        private void FormMain_Load(object sender, EventArgs e) {
            // Index 7 of the filter list is the default, and the raw index is what
            // converter_.filter receives.
            ScaleComboBox.SelectedIndex = 7;
            OutputFPSTrackBar.Value = 20;
            OutputFPS.Text = "出力FPS : " + OutputFPSTrackBar.Value;
            WidthTextBox.Text = "540";
            LoopTextBox.Text = "65535";
            StartButton.Text = "変換開始";
            StartButton.Enabled = false;
        }

        private void OutputFPSTrackBar_ValueChanged(object sender, EventArgs e) {
            OutputFPS.Text = "出力FPS : " + OutputFPSTrackBar.Value;
        }

        private void SameFPSCheckBox_CheckedChanged(object sender, EventArgs e) {
            UpdateFPSSlider();
        }

        private void FileNameIs10msCheckBox_CheckedChanged(object sender, EventArgs e) {

        }

        /// <summary>
        /// Greys out the slider and its label while the input frame rate is kept; StartButton_Click
        /// still sends the slider value as fps.
        /// </summary>
        private void UpdateFPSSlider() {
            if(SameFPSCheckBox.Checked) {
                OutputFPSTrackBar.Enabled = false;
                OutputFPS.Enabled = false;
            } else {
                OutputFPSTrackBar.Enabled = true;
                OutputFPS.Enabled = true;
            }
        }

        private void EnableConvert() {
            StartButton.Enabled = true;
        }

        /// <summary>
        /// Same pattern for the width box; the typed width is still sent along with inputWidth.
        /// </summary>
        private void InputWidthCheckBox_CheckedChanged(object sender, EventArgs e) {
            if(InputWidthCheckBox.Checked) {
                WidthTextBox.Enabled = false;
                WidthLabel.Enabled = false;
            } else {
                WidthTextBox.Enabled = true;
                WidthLabel.Enabled = true;
            }
        }
    }
}
