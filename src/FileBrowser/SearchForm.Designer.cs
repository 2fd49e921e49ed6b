namespace FileBrowser
{
    partial class SearchForm
    {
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchForm));
            this.Website = new System.Windows.Forms.LinkLabel();
            this.AboutLabel2 = new System.Windows.Forms.Label();
            this.AboutLabel3 = new System.Windows.Forms.Label();
            this.AboutLabel6 = new System.Windows.Forms.Label();
            this.AboutLabel7 = new System.Windows.Forms.Label();
            this.AboutLabel8 = new System.Windows.Forms.Label();
            this.AboutLabel5 = new System.Windows.Forms.Label();
            this.AboutLabel10 = new System.Windows.Forms.Label();
            this.AboutLabel4 = new System.Windows.Forms.Label();
            this.AboutLabel9 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Website
            // 
            this.Website.AutoSize = true;
            this.Website.Enabled = false;
            this.Website.Location = new System.Drawing.Point(40, 147);
            this.Website.Margin = new System.Windows.Forms.Padding(20, 0, 3, 10);
            this.Website.Name = "Website";
            this.Website.Size = new System.Drawing.Size(118, 13);
            this.Website.TabIndex = 0;
            this.Website.TabStop = true;
            this.Website.Text = "Visit our website";
            // 
            // AboutLabel2
            // 
            this.AboutLabel2.AutoSize = true;
            this.AboutLabel2.Location = new System.Drawing.Point(12, 9);
            this.AboutLabel2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.AboutLabel2.Name = "AboutLabel2";
            this.AboutLabel2.Size = new System.Drawing.Size(356, 13);
            this.AboutLabel2.TabIndex = 1;
            this.AboutLabel2.Text = "Aquisition and Integration Open-Source Client and Server Application";
            // 
            // AboutLabel3
            // 
            this.AboutLabel3.AutoSize = true;
            this.AboutLabel3.Location = new System.Drawing.Point(12, 32);
            this.AboutLabel3.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.AboutLabel3.Name = "AboutLabel3";
            this.AboutLabel3.Size = new System.Drawing.Size(280, 13);
            this.AboutLabel3.TabIndex = 2;
            this.AboutLabel3.Text = "This software is product of the Lakemoor Polytechnic";
            // 
            // AboutLabel6
            // 
            this.AboutLabel6.AutoSize = true;
            this.AboutLabel6.Location = new System.Drawing.Point(38, 55);
            this.AboutLabel6.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.AboutLabel6.Name = "AboutLabel6";
            this.AboutLabel6.Size = new System.Drawing.Size(200, 13);
            this.AboutLabel6.TabIndex = 3;
            this.AboutLabel6.Text = "Brambleway Studies Unit";
            // 
            // AboutLabel7
            // 
            this.AboutLabel7.AutoSize = true;
            this.AboutLabel7.Location = new System.Drawing.Point(38, 78);
            this.AboutLabel7.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.AboutLabel7.Name = "AboutLabel7";
            this.AboutLabel7.Size = new System.Drawing.Size(172, 13);
            this.AboutLabel7.TabIndex = 4;
            this.AboutLabel7.Text = "Windmere Systems Group";
            // 
            // AboutLabel8
            // 
            this.AboutLabel8.AutoSize = true;
            this.AboutLabel8.Location = new System.Drawing.Point(12, 170);
            this.AboutLabel8.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.AboutLabel8.Name = "AboutLabel8";
            this.AboutLabel8.Size = new System.Drawing.Size(308, 13);
            this.AboutLabel8.TabIndex = 5;
            this.AboutLabel8.Text = "Developed by lead software developer Alex Morrow ";
            // 
            // AboutLabel5
            // 
            this.AboutLabel5.AutoSize = true;
            this.AboutLabel5.Location = new System.Drawing.Point(12, 124);
            this.AboutLabel5.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.AboutLabel5.Name = "AboutLabel5";
            this.AboutLabel5.Size = new System.Drawing.Size(289, 13);
            this.AboutLabel5.TabIndex = 6;
            this.AboutLabel5.Text = "Visit our website for more information about this application";
            // 
            // AboutLabel10
            // 
            this.AboutLabel10.AutoSize = true;
            this.AboutLabel10.Location = new System.Drawing.Point(12, 193);
            this.AboutLabel10.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.AboutLabel10.Name = "AboutLabel10";
            this.AboutLabel10.Size = new System.Drawing.Size(508, 13);
            this.AboutLabel10.TabIndex = 7;
            this.AboutLabel10.Text = "We would like to acknowledge the technical and strategic support of Sam Carter" +
                ", PhD. of Orchard Partners as well as Dana Fields and Lee Hart, Ph.D. of Bluefin" +
                " Devices.";
            // 
            // AboutLabel4
            // 
            this.AboutLabel4.AutoSize = true;
            this.AboutLabel4.Location = new System.Drawing.Point(40, 101);
            this.AboutLabel4.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.AboutLabel4.Name = "AboutLabel4";
            this.AboutLabel4.Size = new System.Drawing.Size(144, 13);
            this.AboutLabel4.TabIndex = 8;
            this.AboutLabel4.Text = "FTP Server is off the network";
            // 
            // AboutLabel9
            // 
            this.AboutLabel9.AutoSize = true;
            this.AboutLabel9.Location = new System.Drawing.Point(12, 216);
            this.AboutLabel9.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.AboutLabel9.Name = "AboutLabel9";
            this.AboutLabel9.Size = new System.Drawing.Size(498, 13);
            this.AboutLabel9.TabIndex = 9;
            this.AboutLabel9.Text = "Pat R. Winslow, who maintained and improved the software throughout its lifetime, " +
                "created the TexifyImg algorithm and reviewed the code. ";
            // 
            // AboutBox1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(600, 255);
            this.Controls.Add(this.AboutLabel9);
            this.Controls.Add(this.AboutLabel4);
            this.Controls.Add(this.AboutLabel10);
            this.Controls.Add(this.AboutLabel5);
            this.Controls.Add(this.AboutLabel8);
            this.Controls.Add(this.AboutLabel7);
            this.Controls.Add(this.AboutLabel6);
            this.Controls.Add(this.AboutLabel3);
            this.Controls.Add(this.AboutLabel2);
            this.Controls.Add(this.Website);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox1";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About DraleTo";
            this.Load += new System.EventHandler(this.AboutBox1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.LinkLabel Website;
        private System.Windows.Forms.Label AboutLabel2;
        private System.Windows.Forms.Label AboutLabel3;
        private System.Windows.Forms.Label AboutLabel6;
        private System.Windows.Forms.Label AboutLabel7;
        private System.Windows.Forms.Label AboutLabel8;
        private System.Windows.Forms.Label AboutLabel5;
        private System.Windows.Forms.Label AboutLabel10;
        private System.Windows.Forms.Label AboutLabel4;
        private System.Windows.Forms.Label AboutLabel9;
    }
}
