namespace IconChangeTool
{
    partial class IconChangeForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.button_SeletIcon = new System.Windows.Forms.Button();
            this.button_SelectStartImage = new System.Windows.Forms.Button();
            this.button_SelectLogo = new System.Windows.Forms.Button();
            this.pictureBox_Icon = new System.Windows.Forms.PictureBox();
            this.pictureBox_StartImage = new System.Windows.Forms.PictureBox();
            this.pictureBox_Logo = new System.Windows.Forms.PictureBox();
            this.button_Reset = new System.Windows.Forms.Button();
            this.label_IconSize = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Icon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_StartImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Logo)).BeginInit();
            this.SuspendLayout();
            // 
            // button_SeletIcon
            // 
            this.button_SeletIcon.Location = new System.Drawing.Point(23, 34);
            this.button_SeletIcon.Name = "button_SeletIcon";
            this.button_SeletIcon.Size = new System.Drawing.Size(145, 44);
            this.button_SeletIcon.TabIndex = 1;
            this.button_SeletIcon.Text = "选择快捷方式图标(.ico)";
            this.button_SeletIcon.UseVisualStyleBackColor = true;
            this.button_SeletIcon.Click += new System.EventHandler(this.button_SeletIcon_Click);
            // 
            // button_SelectStartImage
            // 
            this.button_SelectStartImage.Location = new System.Drawing.Point(23, 164);
            this.button_SelectStartImage.Name = "button_SelectStartImage";
            this.button_SelectStartImage.Size = new System.Drawing.Size(145, 44);
            this.button_SelectStartImage.TabIndex = 4;
            this.button_SelectStartImage.Text = "选择启动图片(.jpg)";
            this.button_SelectStartImage.UseVisualStyleBackColor = true;
            this.button_SelectStartImage.Click += new System.EventHandler(this.button_SelectStartImage_Click);
            // 
            // button_SelectLogo
            // 
            this.button_SelectLogo.Location = new System.Drawing.Point(23, 294);
            this.button_SelectLogo.Name = "button_SelectLogo";
            this.button_SelectLogo.Size = new System.Drawing.Size(145, 44);
            this.button_SelectLogo.TabIndex = 7;
            this.button_SelectLogo.Text = "选择内部显示图标(.PNG)";
            this.button_SelectLogo.UseVisualStyleBackColor = true;
            this.button_SelectLogo.Click += new System.EventHandler(this.button_SelectLogo_Click);
            // 
            // pictureBox_Icon
            // 
            this.pictureBox_Icon.Location = new System.Drawing.Point(209, 34);
            this.pictureBox_Icon.Name = "pictureBox_Icon";
            this.pictureBox_Icon.Size = new System.Drawing.Size(116, 65);
            this.pictureBox_Icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_Icon.TabIndex = 10;
            this.pictureBox_Icon.TabStop = false;
            // 
            // pictureBox_StartImage
            // 
            this.pictureBox_StartImage.Location = new System.Drawing.Point(209, 164);
            this.pictureBox_StartImage.Name = "pictureBox_StartImage";
            this.pictureBox_StartImage.Size = new System.Drawing.Size(116, 65);
            this.pictureBox_StartImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_StartImage.TabIndex = 12;
            this.pictureBox_StartImage.TabStop = false;
            // 
            // pictureBox_Logo
            // 
            this.pictureBox_Logo.Location = new System.Drawing.Point(209, 294);
            this.pictureBox_Logo.Name = "pictureBox_Logo";
            this.pictureBox_Logo.Size = new System.Drawing.Size(116, 65);
            this.pictureBox_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_Logo.TabIndex = 14;
            this.pictureBox_Logo.TabStop = false;
            // 
            // button_Reset
            // 
            this.button_Reset.Location = new System.Drawing.Point(23, 394);
            this.button_Reset.Name = "button_Reset";
            this.button_Reset.Size = new System.Drawing.Size(145, 44);
            this.button_Reset.TabIndex = 15;
            this.button_Reset.Text = "恢复出厂设置";
            this.button_Reset.UseVisualStyleBackColor = true;
            this.button_Reset.Click += new System.EventHandler(this.button_Reset_Click);
            // 
            // label_IconSize
            // 
            this.label_IconSize.AutoSize = true;
            this.label_IconSize.Location = new System.Drawing.Point(21, 87);
            this.label_IconSize.Name = "label_IconSize";
            this.label_IconSize.Size = new System.Drawing.Size(95, 12);
            this.label_IconSize.TabIndex = 16;
            this.label_IconSize.Text = "推荐尺寸(25*25)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 217);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 12);
            this.label1.TabIndex = 17;
            this.label1.Text = "推荐尺寸(500*450)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 347);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 12);
            this.label2.TabIndex = 18;
            this.label2.Text = "推荐尺寸(40*40)";
            // 
            // IconChangeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_IconSize);
            this.Controls.Add(this.button_Reset);
            this.Controls.Add(this.pictureBox_Logo);
            this.Controls.Add(this.pictureBox_StartImage);
            this.Controls.Add(this.pictureBox_Icon);
            this.Controls.Add(this.button_SelectLogo);
            this.Controls.Add(this.button_SelectStartImage);
            this.Controls.Add(this.button_SeletIcon);
            this.Name = "IconChangeForm";
            this.Text = "IconChangeForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Icon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_StartImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Logo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button button_SeletIcon;
        private System.Windows.Forms.Button button_SelectStartImage;
        private System.Windows.Forms.Button button_SelectLogo;
        private System.Windows.Forms.PictureBox pictureBox_Icon;
        private System.Windows.Forms.PictureBox pictureBox_StartImage;
        private System.Windows.Forms.PictureBox pictureBox_Logo;
        private System.Windows.Forms.Button button_Reset;
        private System.Windows.Forms.Label label_IconSize;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
