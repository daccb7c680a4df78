namespace NewClientWpf.Modules.Video.WinformCtl
{
    partial class VideoCtl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.PictureBox pcbPlay;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pcbPlay = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pcbPlay)).BeginInit();
            this.SuspendLayout();
            // 
            // pcbPlay
            // 
            this.pcbPlay.BackColor = System.Drawing.Color.Transparent;
            this.pcbPlay.Image = global::NewClientWpf.Modules.Video.VideoResource.play_new;
            this.pcbPlay.Location = new System.Drawing.Point(44, 54);
            this.pcbPlay.Name = "pcbPlay";
            this.pcbPlay.Size = new System.Drawing.Size(50, 50);
            this.pcbPlay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pcbPlay.TabIndex = 0;
            this.pcbPlay.TabStop = false;
            this.pcbPlay.Visible = false;
            // 
            // VideoCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pcbPlay);
            this.Name = "VideoCtl";
            this.SizeChanged += new System.EventHandler(this.VideoCtl_SizeChanged);
            this.DoubleClick += new System.EventHandler(this.VideoCtl_DoubleClick);
            ((System.ComponentModel.ISupportInitialize)(this.pcbPlay)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
