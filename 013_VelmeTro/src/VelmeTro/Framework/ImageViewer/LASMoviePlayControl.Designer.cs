using VelmeTro.GUI;
namespace VelmeTro.Framework.ImageViewer
{
    partial class LASMoviePlayControl
    {
        public const int MaxMoviePosition = 300;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.optionsPanel = new System.Windows.Forms.Panel();
            this._timeStamp = new VelmeTro.GUI.RALVONOLabel();
            this._progressTrack = new VelmeTro.GUI.LMSHScrollBar();
            this._playBTN = new VelmeTro.SubControls.ToolBarBtn();
            this.optionsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // optionsPanel
            // 
            this.optionsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.optionsPanel.BackColor = System.Drawing.Color.FromArgb(35, 39, 46);
            this.optionsPanel.Controls.Add(this._timeStamp);
            this.optionsPanel.Controls.Add(this._progressTrack);
            this.optionsPanel.Controls.Add(this._playBTN);
            this.optionsPanel.Location = new System.Drawing.Point(3, 3);
            this.optionsPanel.Name = "optionsPanel";
            this.optionsPanel.Size = new System.Drawing.Size(422, 21); 
            this.optionsPanel.TabIndex = 9;
            // 
            // _timeStamp
            // 
            this._timeStamp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._timeStamp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this._timeStamp.ForeColor = System.Drawing.Color.White;
            this._timeStamp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._timeStamp.RALVONOContextMenu = null;
            this._timeStamp.Location = new System.Drawing.Point(377, 1);
            this._timeStamp.Name = "_timeStamp";
            this._timeStamp.Size = new System.Drawing.Size(43, 18); 
            this._timeStamp.TabIndex = 10;
            this._timeStamp.Text = "00:00:00";
            this._timeStamp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _progressTrack
            // 
            this._progressTrack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._progressTrack.BackColor = System.Drawing.Color.FromArgb(35, 39, 46);
            this._progressTrack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this._progressTrack.ForeColor = System.Drawing.Color.White;
            this._progressTrack.ImeMode = System.Windows.Forms.ImeMode.On;
            this._progressTrack.LargeChange = 10;
            this._progressTrack.RALVONOContextMenu = null;
            this._progressTrack.Location = new System.Drawing.Point(24, 0);
            this._progressTrack.Maximum = 500;
            this._progressTrack.Minimum = 0;
            this._progressTrack.Name = "_progressTrack";
            this._progressTrack.Size = new System.Drawing.Size(346, 22);
            this._progressTrack.SmallChange = 1;
            this._progressTrack.TabIndex = 13;
            this._progressTrack.Value = 0;
            this._progressTrack.ValueChanged += new System.EventHandler(_progressTrack_ValueChanged); 
            // 
            // _playBTN
            // 
            this._playBTN.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._playBTN.BackColor = System.Drawing.Color.FromArgb(35, 39, 46);
            this._playBTN.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.Small;
            this._playBTN.ButtonColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this._playBTN.CheckState = false;
            this._playBTN.DataString = null;
            this._playBTN.DisabledImage = null;
            this._playBTN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this._playBTN.ForeColor = System.Drawing.Color.FromArgb(35, 39, 46);
            this._playBTN.Image = BasicProcessingStrings._092_play;
            this._playBTN.Index = -1;
            this._playBTN.RALVONOContextMenu = null;
            this._playBTN.Location = new System.Drawing.Point(-4, -5);
            this._playBTN.Name = "_playBTN";
            this._playBTN.PermanentClick = false;
            this._playBTN.Size = new System.Drawing.Size(34, 31);
            this._playBTN.Style = VelmeTro.SubControls.ToolBarBtnStyle.Button;
            this._playBTN.UserColor = false;
            this._playBTN.UseVisualStyleBackColor = false;
            this._playBTN.Click += new System.EventHandler(_playBTN_Click);
            // 
            // LASMoviePlayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.optionsPanel);
            this.Name = "LASMoviePlayControl";
            this.Size = new System.Drawing.Size(428, 48);
            this.optionsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel optionsPanel;
        private VelmeTro.GUI.LMSHScrollBar _progressTrack;
        private VelmeTro.SubControls.ToolBarBtn _playBTN;
        private VelmeTro.GUI.RALVONOLabel _timeStamp;
    }
}
