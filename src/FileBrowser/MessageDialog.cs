namespace FileBrowser {
	public class MessageDialog: System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button yesButton;
		private System.Windows.Forms.Button noButton;
		private System.Windows.Forms.Label captionLabel;
		public System.Windows.Forms.TextBox messageBox;

		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageDialog));
			okButton = new System.Windows.Forms.Button();
			cancelButton = new System.Windows.Forms.Button();
			yesButton = new System.Windows.Forms.Button();
			noButton = new System.Windows.Forms.Button();
			captionLabel = new System.Windows.Forms.Label();
			messageBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			okButton.Location = new System.Drawing.Point(15, 87);
			okButton.Name = Strings.bof("ars");
			okButton.Size = new System.Drawing.Size(75, 23);
			okButton.TabIndex = 0;
			okButton.Text = Strings.bof("asf");
			okButton.UseVisualStyleBackColor = true;
			okButton.Click += new System.EventHandler(okButton_Click);
			cancelButton.Location = new System.Drawing.Point(96, 87);
			cancelButton.Name = Strings.bof("asg");
			cancelButton.Size = new System.Drawing.Size(60, 23);
			cancelButton.TabIndex = 1;
			cancelButton.Text = Strings.bof("ash");
			cancelButton.UseVisualStyleBackColor = true;
			cancelButton.Click += new System.EventHandler(cancelButton_Click);
			yesButton.Location = new System.Drawing.Point(162, 87);
			yesButton.Name = Strings.bof("asi");
			yesButton.Size = new System.Drawing.Size(112, 23);
			yesButton.TabIndex = 2;
			yesButton.Text = Strings.bof("asj");
			yesButton.UseVisualStyleBackColor = true;
			yesButton.Click += new System.EventHandler(yesButton_Click);
			noButton.Location = new System.Drawing.Point(280, 87);
			noButton.Name = Strings.bof("ask");
			noButton.Size = new System.Drawing.Size(78, 23);
			noButton.TabIndex = 3;
			noButton.Text = Strings.bof("asl");
			noButton.UseVisualStyleBackColor = true;
			noButton.Click += new System.EventHandler(noButton_Click);
			captionLabel.AutoSize = true;
			captionLabel.Location = new System.Drawing.Point(12, 9);
			captionLabel.Name = Strings.bof("asm");
			captionLabel.Size = new System.Drawing.Size(321, 13);
			captionLabel.TabIndex = 4;
			captionLabel.Text = Strings.bof("");
			messageBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			messageBox.Location = new System.Drawing.Point(15, 26);
			messageBox.Multiline = true;
			messageBox.Name = Strings.bof("asn");
			messageBox.ReadOnly = true;
			messageBox.Size = new System.Drawing.Size(343, 55);
			messageBox.TabIndex = 5;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(374, 120);
			this.ControlBox = false;
			this.Controls.Add(messageBox);
			this.Controls.Add(captionLabel);
			this.Controls.Add(noButton);
			this.Controls.Add(yesButton);
			this.Controls.Add(cancelButton);
			this.Controls.Add(okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject(Strings.bof("aso"))));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = Strings.bof("asp");
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Strings.bof("asq");
			this.TopMost = true;
			this.Load += new System.EventHandler(MessageDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public MessageDialog() {
			InitializeComponent();
		}

		void MessageDialog_Load(object sender,System.EventArgs e) {
			System.Collections.IEnumerator enumerator = this.Controls.GetEnumerator();
			try {
				while(enumerator.MoveNext()) {
					System.Windows.Forms.Control control = (System.Windows.Forms.Control)(enumerator.Current);
					System.Drawing.Font font = control.Font;
					float size = control.Font.Size;
					object tag = control.Tag;
					if(tag == null) {
						size = System.Drawing.SystemFonts.MessageBoxFont.Size;
					}
					control.Font = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont.FontFamily.Name,size,font.Style);
				}
			}
			finally {
				System.IDisposable disposable = enumerator as System.IDisposable;
				if(disposable != null) {
					disposable.Dispose();
				}
			}
		}

		void okButton_Click(object sender,System.EventArgs e) {
			base.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		void cancelButton_Click(object sender,System.EventArgs e) {
			base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

		void yesButton_Click(object sender,System.EventArgs e) {
			base.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.Close();
		}

		void noButton_Click(object sender,System.EventArgs e) {
			base.DialogResult = System.Windows.Forms.DialogResult.No;
			this.Close();
		}
	}
}
