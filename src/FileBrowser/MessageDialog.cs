/*
 * A modal, always-on-top dialog built in two stages. InitializeComponent creates a fixed set of
 * controls: a caption, a read-only multiline text box and OK, Cancel, Yes and No buttons.
 * FrmDialog_Load then reads the public fields and lays out, from top to bottom, an optional icon,
 * the text, radio buttons, command buttons, a check box, a footer and the visible standard
 * buttons, and resizes the form to fit. The Load handler gives each direct child control the
 * message box font family. After the dialog closes, callers read DialogResult,
 * CommandButtonClickedIndex, RadioButtonIndex and VerificationCheckBoxChecked.
 */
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

		/// <summary>
		/// Positions set here are provisional; FrmDialog_Load moves the caption, the text box and
		/// the standard buttons.
		/// </summary>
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

		public string Title = "";
		public string MainInstruction = "";
		public string Content = "";
		public string ExpandedInfo = "";
		public string Footer = "";
		public string VerificationText = "";
		/// <summary>The radio buttons' texts, separated by '|'.</summary>
		public string RadioButtons = "";
		/// <summary>The command buttons' texts, separated by '|'.</summary>
		public string CommandButtons = "";
		public App.Notifications.DialogButtons Buttons = App.Notifications.DialogButtons.OK;
		public App.Notifications.MessageButtons MainIcon = App.Notifications.MessageButtons.None;
		public App.Notifications.MessageButtons FooterIcon = App.Notifications.MessageButtons.None;
		/// <summary>Index of the radio button checked at first, and of the default command button.</summary>
		public int DefaultButtonIndex = 0;
		/// <summary>
		/// Stays -1 unless a command button is clicked, and that button also sets DialogResult.OK,
		/// so callers need this field to tell a command button from the OK button.
		/// </summary>
		public int CommandButtonClickedIndex = -1;
		System.Collections.Generic.List<System.Windows.Forms.RadioButton> radioButtonList = new System.Collections.Generic.List<System.Windows.Forms.RadioButton>();
		System.Windows.Forms.CheckBox verificationCheckBox;

		/// <summary>Index of the checked radio button, -1 when none is.</summary>
		public int RadioButtonIndex {
			get {
				// Returns the first checked radio button, or -1 when FrmDialog_Load built none or
				// none is checked.
				for(int i = 0; i < radioButtonList.Count; i++) {
					if(radioButtonList[i].Checked) {
						return i;
					}
				}
				return -1;
			}
		}

		public bool VerificationCheckBoxChecked {
			// False when no VerificationText was given, because the check box is then never
			// created.
			get { return verificationCheckBox != null && verificationCheckBox.Checked; }
		}

		/// <summary>
		/// Puts the texts, icons and buttons set above on the form, one below the other.
		/// </summary>
		public void FrmDialog_Load() {
			// The public fields are read only at this moment, so set them first; each call adds
			// new controls and list entries, so call it once.
			this.Text = Title;
			int left = 15;
			int right = this.ClientSize.Width - 15;
			if(MainIcon != App.Notifications.MessageButtons.None) {
				System.Windows.Forms.PictureBox mainPicture = new System.Windows.Forms.PictureBox();
				mainPicture.Image = IconImage(MainIcon);
				mainPicture.SetBounds(15, 9, 32, 32);
				this.Controls.Add(mainPicture);
				left = 55;
			}
			captionLabel.Text = MainInstruction;
			captionLabel.Left = left;
			// A height of 0 leaves the height unlimited, so the auto-sized caption wraps at the
			// text column width instead of growing wider.
			captionLabel.MaximumSize = new System.Drawing.Size(right - left, 0);
			messageBox.Text = ExpandedInfo == "" ? Content : Content + System.Environment.NewLine + System.Environment.NewLine + ExpandedInfo;
			messageBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			messageBox.SetBounds(left, 30, right - left, 55);
			// With the text box at y 30 and height 55, the next row starts at y 93.
			int top = messageBox.Bottom + 8;
			if(RadioButtons != "") {
				string[] texts = RadioButtons.Split('|');
				for(int i = 0; i < texts.Length; i++) {
					System.Windows.Forms.RadioButton radio = new System.Windows.Forms.RadioButton();
					radio.Text = texts[i];
					// A DefaultButtonIndex outside the list leaves every radio button unchecked
					// and sets no AcceptButton below.
					radio.Checked = (i == DefaultButtonIndex);
					radio.SetBounds(left, top, right - left, 22);
					this.Controls.Add(radio);
					radioButtonList.Add(radio);
					top += 24;
				}
			}
			if(CommandButtons != "") {
				string[] texts = CommandButtons.Split('|');
				for(int i = 0; i < texts.Length; i++) {
					// The copy is needed because a C# for-loop variable is shared across
					// iterations; capturing i would give every button the final count.
					int index = i;
					System.Windows.Forms.Button command = new System.Windows.Forms.Button();
					command.Text = texts[i];
					command.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
					command.SetBounds(left, top, right - left, 28);
					command.Click += delegate {
						CommandButtonClickedIndex = index;
						base.DialogResult = System.Windows.Forms.DialogResult.OK;
						this.Close();
					};
					this.Controls.Add(command);
					if(i == DefaultButtonIndex) {
						this.AcceptButton = command;
					}
					top += 32;
				}
			}
			if(VerificationText != "") {
				verificationCheckBox = new System.Windows.Forms.CheckBox();
				verificationCheckBox.Text = VerificationText;
				verificationCheckBox.SetBounds(left, top, right - left, 22);
				this.Controls.Add(verificationCheckBox);
				top += 26;
			}
			if(Footer != "") {
				int footerLeft = 15;
				if(FooterIcon != App.Notifications.MessageButtons.None) {
					System.Windows.Forms.PictureBox footerPicture = new System.Windows.Forms.PictureBox();
					// The system icon is scaled to a 16x16 bitmap for the footer row.
					footerPicture.Image = new System.Drawing.Bitmap(IconImage(FooterIcon), 16, 16);
					footerPicture.SetBounds(15, top + 3, 16, 16);
					this.Controls.Add(footerPicture);
					footerLeft = 37;
				}
				System.Windows.Forms.Label footerLabel = new System.Windows.Forms.Label();
				footerLabel.Text = Footer;
				footerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				footerLabel.SetBounds(footerLeft, top, right - footerLeft, 22);
				this.Controls.Add(footerLabel);
				top += 26;
			}
			App.Notifications.DialogButtons b = Buttons;
			bool showOk = b == App.Notifications.DialogButtons.OK || b == App.Notifications.DialogButtons.OKCancel;
			bool showYesNo = b == App.Notifications.DialogButtons.YesNo || b == App.Notifications.DialogButtons.YesNoCancel;
			bool showCancel = b == App.Notifications.DialogButtons.OKCancel || b == App.Notifications.DialogButtons.YesNoCancel
				|| b == App.Notifications.DialogButtons.Cancel || b == App.Notifications.DialogButtons.Close;
			// Buttons are placed right to left in this order. With right = 359 and YesNoCancel,
			// Cancel (width 60) goes to x 299, No (78) to 215 and Yes (112) to 97, with 6 pixels
			// between buttons.
			System.Windows.Forms.Button[] buttons = { cancelButton, noButton, yesButton, okButton };
			bool[] shown = { showCancel, showYesNo, showYesNo, showOk };
			int x = right;
			for(int i = 0; i < buttons.Length; i++) {
				buttons[i].Visible = shown[i];
				if(shown[i]) {
					x -= buttons[i].Width;
					buttons[i].Location = new System.Drawing.Point(x, top);
					x -= 6;
				}
			}
			if(showCancel) {
				this.CancelButton = cancelButton;
			}
			// x < right only when at least one button is shown, which adds a 33-pixel button row;
			// otherwise the form ends at the last content row.
			this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, top + (x < right ? 33 : 0));
		}

		static System.Drawing.Image IconImage(App.Notifications.MessageButtons icon) {
			if(icon == App.Notifications.MessageButtons.Warning) {
				return System.Drawing.SystemIcons.Warning.ToBitmap();
			}
			if(icon == App.Notifications.MessageButtons.Error) {
				return System.Drawing.SystemIcons.Error.ToBitmap();
			}
			// Every value other than Warning and Error, including unexpected ones, shows the
			// information icon.
			return System.Drawing.SystemIcons.Information.ToBitmap();
		}

		void MessageDialog_Load(object sender,System.EventArgs e) {
			// Only direct children are visited. A control with a null Tag takes the message box
			// font size, while a tagged control keeps its own size.
			foreach(System.Windows.Forms.Control control in this.Controls) {
				System.Drawing.Font font = control.Font;
				float size = control.Font.Size;
				if(control.Tag == null) {
					size = System.Drawing.SystemFonts.MessageBoxFont.Size;
				}
				control.Font = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont.FontFamily.Name,size,font.Style);
			}
		}

		void okButton_Click(object sender,System.EventArgs e) {
			// Closing a form shown with ShowDialog returns this DialogResult to the caller.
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
