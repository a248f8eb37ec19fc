namespace TorleZo
{
    partial class FormMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.ScaleComboBox = new System.Windows.Forms.ComboBox();
            this.LoopTextBox = new System.Windows.Forms.TextBox();
            this.InputInfoLabel = new System.Windows.Forms.Label();
            this.StartButton = new System.Windows.Forms.Button();
            this.FrameBlendCheckBox = new System.Windows.Forms.CheckBox();
            this.InputWidthCheckBox = new System.Windows.Forms.CheckBox();
            this.WidthTextBox = new System.Windows.Forms.TextBox();
            this.WidthLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SameFPSCheckBox = new System.Windows.Forms.CheckBox();
            this.OutputFPS = new System.Windows.Forms.Label();
            this.OutputFPSTrackBar = new System.Windows.Forms.TrackBar();
            this.label3 = new System.Windows.Forms.Label();
            this.GifSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OutputFPSTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.ScaleComboBox);
            this.panel1.Controls.Add(this.LoopTextBox);
            this.panel1.Controls.Add(this.InputInfoLabel);
            this.panel1.Controls.Add(this.StartButton);
            this.panel1.Controls.Add(this.FrameBlendCheckBox);
            this.panel1.Controls.Add(this.InputWidthCheckBox);
            this.panel1.Controls.Add(this.WidthTextBox);
            this.panel1.Controls.Add(this.WidthLabel);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.SameFPSCheckBox);
            this.panel1.Controls.Add(this.OutputFPS);
            this.panel1.Controls.Add(this.OutputFPSTrackBar);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.MinimumSize = new System.Drawing.Size(0, 120);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(599, 120);
            this.panel1.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(423, 53);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 15;
            this.label4.Text = "拡縮";
            // 
            // ScaleComboBox
            // 
            this.ScaleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ScaleComboBox.FormattingEnabled = true;
            this.ScaleComboBox.Items.AddRange(new object[] {
            "バイリニア",
            "高速バイリニア",
            "バイキュービック",
            "高速バイキュービック",
            "Lanczos2",
            "高速Lanczos2",
            "Lanczos3",
            "高速Lanczos3",
            "スプライン16",
            "高速スプライン16",
            "スプライン36",
            "高速スプライン36",
            "領域平均(縮小のみ)",
            "ガウス",
            "高速ガウス",
            "BlackmanSinc",
            "高速BlackmanSinc"});
            this.ScaleComboBox.Location = new System.Drawing.Point(463, 48);
            this.ScaleComboBox.Name = "ScaleComboBox";
            this.ScaleComboBox.Size = new System.Drawing.Size(124, 20);
            this.ScaleComboBox.TabIndex = 14;
            // 
            // LoopTextBox
            // 
            this.LoopTextBox.Location = new System.Drawing.Point(217, 21);
            this.LoopTextBox.MaxLength = 5;
            this.LoopTextBox.Name = "LoopTextBox";
            this.LoopTextBox.Size = new System.Drawing.Size(152, 19);
            this.LoopTextBox.TabIndex = 13;
            this.LoopTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // InputInfoLabel
            // 
            this.InputInfoLabel.AutoSize = true;
            this.InputInfoLabel.Location = new System.Drawing.Point(5, 94);
            this.InputInfoLabel.MinimumSize = new System.Drawing.Size(400, 0);
            this.InputInfoLabel.Name = "InputInfoLabel";
            this.InputInfoLabel.Size = new System.Drawing.Size(400, 12);
            this.InputInfoLabel.TabIndex = 12;
            // 
            // StartButton
            // 
            this.StartButton.Location = new System.Drawing.Point(423, 74);
            this.StartButton.Name = "StartButton";
            this.StartButton.Size = new System.Drawing.Size(164, 43);
            this.StartButton.TabIndex = 11;
            this.StartButton.Text = "変換開始";
            this.StartButton.UseVisualStyleBackColor = true;
            this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
            // 
            // FrameBlendCheckBox
            // 
            this.FrameBlendCheckBox.AutoSize = true;
            this.FrameBlendCheckBox.Location = new System.Drawing.Point(217, 46);
            this.FrameBlendCheckBox.Name = "FrameBlendCheckBox";
            this.FrameBlendCheckBox.Size = new System.Drawing.Size(176, 16);
            this.FrameBlendCheckBox.TabIndex = 10;
            this.FrameBlendCheckBox.Text = "フレームブレンド(モーションブラー)";
            this.FrameBlendCheckBox.UseVisualStyleBackColor = true;
            // 
            // InputWidthCheckBox
            // 
            this.InputWidthCheckBox.AutoSize = true;
            this.InputWidthCheckBox.Location = new System.Drawing.Point(217, 71);
            this.InputWidthCheckBox.Name = "InputWidthCheckBox";
            this.InputWidthCheckBox.Size = new System.Drawing.Size(134, 16);
            this.InputWidthCheckBox.TabIndex = 9;
            this.InputWidthCheckBox.Text = "入力画像サイズを維持";
            this.InputWidthCheckBox.UseVisualStyleBackColor = true;
            this.InputWidthCheckBox.CheckedChanged += new System.EventHandler(this.InputWidthCheckBox_CheckedChanged);
            // 
            // WidthTextBox
            // 
            this.WidthTextBox.Location = new System.Drawing.Point(423, 21);
            this.WidthTextBox.MaxLength = 5;
            this.WidthTextBox.Name = "WidthTextBox";
            this.WidthTextBox.Size = new System.Drawing.Size(164, 19);
            this.WidthTextBox.TabIndex = 8;
            this.WidthTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // WidthLabel
            // 
            this.WidthLabel.AutoSize = true;
            this.WidthLabel.Location = new System.Drawing.Point(421, 5);
            this.WidthLabel.Name = "WidthLabel";
            this.WidthLabel.Size = new System.Drawing.Size(126, 12);
            this.WidthLabel.TabIndex = 7;
            this.WidthLabel.Text = "出力画像サイズ(基準幅)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(215, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "ループ回数";
            // 
            // SameFPSCheckBox
            // 
            this.SameFPSCheckBox.AutoSize = true;
            this.SameFPSCheckBox.Location = new System.Drawing.Point(7, 48);
            this.SameFPSCheckBox.Name = "SameFPSCheckBox";
            this.SameFPSCheckBox.Size = new System.Drawing.Size(180, 16);
            this.SameFPSCheckBox.TabIndex = 3;
            this.SameFPSCheckBox.Text = "入力FPSを維持(動画ファイル時)";
            this.SameFPSCheckBox.UseVisualStyleBackColor = true;
            this.SameFPSCheckBox.CheckedChanged += new System.EventHandler(this.SameFPSCheckBox_CheckedChanged);
            // 
            // OutputFPS
            // 
            this.OutputFPS.AutoSize = true;
            this.OutputFPS.Location = new System.Drawing.Point(5, 5);
            this.OutputFPS.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.OutputFPS.Name = "OutputFPS";
            this.OutputFPS.Size = new System.Drawing.Size(50, 12);
            this.OutputFPS.TabIndex = 1;
            this.OutputFPS.Text = "出力FPS";
            // 
            // OutputFPSTrackBar
            // 
            this.OutputFPSTrackBar.LargeChange = 1;
            this.OutputFPSTrackBar.Location = new System.Drawing.Point(0, 20);
            this.OutputFPSTrackBar.Maximum = 100;
            this.OutputFPSTrackBar.Minimum = 1;
            this.OutputFPSTrackBar.Name = "OutputFPSTrackBar";
            this.OutputFPSTrackBar.Size = new System.Drawing.Size(196, 45);
            this.OutputFPSTrackBar.TabIndex = 0;
            this.OutputFPSTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.OutputFPSTrackBar.Value = 1;
            this.OutputFPSTrackBar.ValueChanged += new System.EventHandler(this.OutputFPSTrackBar_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(152, 305);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(279, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "動画ファイルか連番画像のあるフォルダをドロップしてください";
            // 
            // GifSaveFileDialog
            // 
            this.GifSaveFileDialog.DefaultExt = "gif";
            this.GifSaveFileDialog.Filter = "GIFファイル|*.gif";
            // 
            // FormMain
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(599, 558);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel1);
            this.Name = "FormMain";
            this.Text = "TorleZo";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMain_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMain_DragEnter);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OutputFPSTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label OutputFPS;
        private System.Windows.Forms.TrackBar OutputFPSTrackBar;
        private System.Windows.Forms.CheckBox FrameBlendCheckBox;
        private System.Windows.Forms.CheckBox InputWidthCheckBox;
        private System.Windows.Forms.TextBox WidthTextBox;
        private System.Windows.Forms.Label WidthLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox SameFPSCheckBox;
        private System.Windows.Forms.Label InputInfoLabel;
        private System.Windows.Forms.Button StartButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox ScaleComboBox;
        private System.Windows.Forms.TextBox LoopTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.SaveFileDialog GifSaveFileDialog;
    }
}
